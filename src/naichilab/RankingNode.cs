using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    /// <summary>
    /// ランキングデータ、1レコード分
    /// </summary>
    public class RankingNode : MonoBehaviour
    {
        /// <summary>
        /// 順位に表示するTextのUI
        /// </summary>
        [SerializeField]
        public Text NoText;

        /// <summary>
        /// 名前に表示するTextのUI
        /// </summary>
        [SerializeField]
        public Text NameText;

        /// <summary>
        /// スコアに表示するTextのUI
        /// </summary>
        [SerializeField]
        public Text ScoreText;
    }
}
