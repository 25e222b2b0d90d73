/*
 * Sets the vignette intensity on the PostProcessVolume's profile from the public power field.
 * Fever sets power to 0.45 during fever and to 0 afterward.
 */
using UnityEngine;
using PP = UnityEngine.Rendering.PostProcessing;

public class PostProcessController : MonoBehaviour {

    [SerializeField]
    PP.PostProcessProfile PPP;  // ポストプロセスのプロファイル

    [SerializeField]
    PP.PostProcessVolume PPV;   //ポストプロセスボリューム

    PP.Vignette vignette;   //ポストプロセスの制御対象とするエフェクトのパラメーター

    public float power; //このパワーをFeverスクリプトから変更して調整する

    void Start()
    {
        PPP = PPV.profile;  //PostProcessVolumeからプロファイルを取得する

        vignette = PPP.GetSetting<PP.Vignette>();   //vignetteの設定

       vignette.intensity.Override(0);  //vignetteのintensity値を0で初期化
    }

    void Update() {

        // The value is overridden every frame, so any change to power appears without further
        // calls.
        vignette.intensity.Override(power);//変更を加えたい時はパワーを変更する
    }
}
