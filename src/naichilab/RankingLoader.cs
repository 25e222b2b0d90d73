using RankingService;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    /// <summary>
    /// Sends a score to one board of the ranking server and shows that board's best ten as
    /// RankingNode rows under its own object. Made on first use and kept across scene loads.
    /// </summary>
    public class RankingLoader : MonoBehaviour
    {
        private const int RowCount = 10;

        private static RankingLoader instance;

        public static RankingLoader Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject obj = new GameObject("RankingLoader");
                    DontDestroyOnLoad(obj);
                    instance = obj.AddComponent<RankingLoader>();
                }
                return instance;
            }
        }

        /// <summary>
        /// The rows replace the ones shown before; the game has no name entry, so NameText stays
        /// empty.
        /// </summary>
        public void SendScoreAndShowRanking(double score, int boardId = 0)
        {
            IScore sent = new NumberScore(score);
            RankingServer.Send(boardId, sent.Value);

            foreach (Transform row in transform)
            {
                Destroy(row.gameObject);
            }

            int rank = 1;
            foreach (double value in RankingServer.Top(boardId, RowCount))
            {
                RankingNode node = new GameObject("RankingNode").AddComponent<RankingNode>();
                node.transform.parent = transform;
                node.NoText = AddText(node, "No", rank.ToString());
                node.NameText = AddText(node, "Name", "");
                node.ScoreText = AddText(node, "Score", new NumberScore(value).TextForDisplay);
                rank++;
            }
        }

        private Text AddText(RankingNode node, string name, string text)
        {
            GameObject obj = new GameObject(name);
            obj.transform.parent = node.transform;
            Text ui = obj.AddComponent<Text>();
            ui.text = text;
            return ui;
        }
    }
}
