/*
 * Handles a UI button press: whatButton selects one branch of a switch, and numbers with no case
 * do nothing. Most branches that start play reset the run fields on the shared GManager.instance,
 * set its Stage number and load a scene through FadeManager.Instance with a fade time. The panel
 * branches switch the four serialized panels on or off, and the settings branches read a Slider or
 * TMP_Dropdown on this same GameObject. Stage values 999, 9999 and 99999 stand for the special
 * modes, and lower numbers are ordinary stages.
 */
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OptionTitle : MonoBehaviour
{
  /// <summary>
  /// Branches that toggle panels expect all four to be assigned in the Inspector, because SetActive
  /// is called on each of them.
  /// </summary>
  [SerializeField] private GameObject OptionUI;//配置先を探すと処理的に重いので
  [SerializeField] private GameObject Rogo;//↑同文
  [SerializeField] private GameObject TitleUI;//↑同文
  [SerializeField] private GameObject SelectUI;//↑同文

  /// <summary>
  /// Set per button in the Inspector; the value must match one of the case labels below for a press
  /// to have any effect.
  /// </summary>
  [SerializeField] private int whatButton;//便利な1~

  /// <summary>
  /// Only filled by the resume branch, which looks the BGM Manager object up by name each time.
  /// </summary>
  private BGMManager BManager;
  private TMP_Dropdown dropdown;
  private Slider slider;

  /// <summary>
  /// Slider and dropdown branches fetch their component on every call, so such a branch must only
  /// be used on an object that carries that component.
  /// </summary>
  public void OnClick()
  {
    switch (whatButton)
    {
      case 1:
        Debug.Log("Quit");
        Application.Quit();
        break;

      case 2:
        // Clears the run flags and counters and unfreezes time before reloading the run scene;
        // timeScale persists across scene loads, so a paused game would otherwise stay frozen.
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.Death = false;
        GManager.instance.coin = 0;
        GManager.instance.Score = 0;
        GManager.instance.nowMedal = 0;
        Time.timeScale = 1;
        FadeManager.Instance.LoadScene("RunScene", 0.25f);
        break;
      case 3://オプション
        // The option and back branches mirror each other: option shows only OptionUI, and back
        // shows TitleUI and Rogo.
        OptionUI.SetActive(true);
        TitleUI.SetActive(false);
        SelectUI.SetActive(false);
        Rogo.SetActive(false);
        break;
      case 4://戻る
        OptionUI.SetActive(false);
        TitleUI.SetActive(true);
        SelectUI.SetActive(false);
        Rogo.SetActive(true);
        break;
      case 5:
        // The three special modes have no stage order, so only ordinary stages are marked cleared
        // and advanced. Example: Stage 3 sets clearStgae[3] and moves to Stage 4 before returning
        // to the title.
        if (GManager.instance.Stage != 999 && GManager.instance.Stage != 9999 && GManager.instance.Stage != 99999)
        {
          GManager.instance.clearStgae[GManager.instance.Stage] = true;
          GManager.instance.Stage++;
        }
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.Death = false;
        Time.timeScale = 1;
        FadeManager.Instance.LoadScene("TitleMenu", 0.5f);
        break;
      case 8://Fps調整スライダー用
        slider = gameObject.GetComponent<Slider>();
        // The value 121 is one step past the slider's fixed rates and means no limit; the saved
        // value keeps 121, so the slider choice is stored rather than the 0 given to the engine.
        if ((int)slider.value == 121)
        {
          Application.targetFrameRate = 0;//無制限
        }
        else
        {
          Application.targetFrameRate = (int)slider.value;
        }
        PlayerPrefs.SetInt("_FPS",(int)slider.value);
        break;
      case 9://ウィンドウサイズ調整
        dropdown = gameObject.GetComponent<TMP_Dropdown>();
        // Index 0 is full screen at the display's resolution; any other index halves each side and
        // goes windowed. Example: a 1920x1080 display gives a 960x540 window.
        if (dropdown.value == 0)
        {
          Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        else
        {
          Screen.SetResolution(Screen.currentResolution.width - (Screen.currentResolution.width / 2), Screen.currentResolution.height - (Screen.currentResolution.height / 2), false);
        }
        break;
      case 11:
        slider = gameObject.GetComponent<Slider>();
        // The slider value goes straight to the global listener volume, which OptionLoad reads
        // back when its slider is enabled.
        AudioListener.volume = slider.value;
        break;
      case 13:
        // Marks the current stage cleared and moves to the next one, then resets all run counters,
        // the miss count included, before loading StageX. Hiding this object first keeps the
        // button from being pressed again while the fade runs.
        GManager.instance.clearStgae[GManager.instance.Stage] = true;
        GManager.instance.Stage++;
        GManager.instance.level = 0;
        GManager.instance.Start = false;
        GManager.instance.hereMissCount = 0;
        GManager.instance.GOAL = false;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.coin = 0;
        GManager.instance.nowMedal = 0;
        GManager.instance.killSlime = 0;
        gameObject.SetActive(false);
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;
      case 14:
        SelectUI.SetActive(true);
        OptionUI.SetActive(false);
        TitleUI.SetActive(false);
        Rogo.SetActive(false);
        break;
      case 15://1
        // These stage-select branches each reset the run state, set a fixed Stage number and load
        // StageX; only the Stage value differs between them, so adding a stage means adding a
        // branch with its number.
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.Stage = 1;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;
      case 16:
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.Stage = 2;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;
      case 17:
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.Stage = 3;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;
      case 18:
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.Stage = 4;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;
      case 19:
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.Stage = 5;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;
      case 20:
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.Stage = 6;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;
      case 21:
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.Stage = 7;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;
      case 22://8
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.Stage = 39;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;
      case 23:
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        // Stage 0 is the tutorial, which has its own sprite in StageXimage.
        GManager.instance.Stage = 0;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;
      case 24:
        dropdown = gameObject.GetComponent<TMP_Dropdown>();
        // The saved value is the dropdown index, one below the applied level, and OptionLoad
        // restores that index on enable. Example: index 2 applies quality level 3 and saves 2.
        QualitySettings.SetQualityLevel(dropdown.value + 1);//0だと変更と認識されないので
        PlayerPrefs.SetInt("Quality", dropdown.value);
        break;

      case 29://エンドレスに行きマス
        // Restarts the current special mode: 999 and 9999 restart themselves, and any other stage
        // number, 99999 included, starts the 99999 mode. Each path clears cheat and turns
        // canOparation on.
        if (GManager.instance.Stage == 999)
        {
          GManager.instance.Start = false;
          GManager.instance.GOAL = false;
          GManager.instance.level = 0;
          GManager.instance.Death = false;
          GManager.instance.Score = 0;
          GManager.instance.canOparation = true;
          GManager.instance.Stage = 999;
          GManager.instance.cheat = false;
          GManager.instance.coin = 0;
          GManager.instance.killSlime = 0;
          FadeManager.Instance.LoadScene("StageX", 1f);
        }
        else if(GManager.instance.Stage == 9999)
        {
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.canOparation = true;
        GManager.instance.Stage = 9999;
        GManager.instance.cheat = false;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        }
        else
        {
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.canOparation = true;
        GManager.instance.Stage = 99999;
        GManager.instance.cheat = false;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        }

        break;

      case 30:
        FadeManager.Instance.LoadScene("TitleMenu", 0.5f);
        break;

      case 31://トロフィー
        FadeManager.Instance.LoadScene("achievements", 0.5f);
        break;
      case 32://エンド関連
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        // Starts the 999 mode with a score of 50000 already set and cheat turned on.
        GManager.instance.Score = 50000;
        GManager.instance.canOparation = true;
        GManager.instance.Stage = 999;
        GManager.instance.cheat = true;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);

        break;
      case 33://クローゼット
        FadeManager.Instance.LoadScene("closet", 0.5f);
        break;
      case 34://ジェット
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.canOparation = true;
        GManager.instance.Stage = 9999;
        GManager.instance.cheat = false;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;

      case 35://FEVER
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.level = 0;
        GManager.instance.Death = false;
        GManager.instance.Score = 0;
        GManager.instance.canOparation = true;
        GManager.instance.Stage = 999;
        GManager.instance.cheat = false;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        FadeManager.Instance.LoadScene("StageX", 1f);
        break;

      case 36://戻る
        FadeManager.Instance.LoadScene("StageSelect", 0.25f);
        break;


      case 37://一時停止
        // Pausing is ignored while assist is on. A timeScale of 0 holds time-scaled updates until
        // a resume branch sets it back to 1, and the BGM is paused separately because audio does
        // not follow timeScale.
        if (!GManager.instance.assist)
        {
          Time.timeScale = 0;//一時停止になれよ
          SelectUI.SetActive(true);
          OptionUI.SetActive(false);
          TitleUI.SetActive(false);
          Rogo.SetActive(false);
          GameObject.Find("BGM Manager").GetComponent<BGMManager>().BGMPause(true);
        }
        break;

      case 38://再開
        // Undoes the pause branch by restoring time, resuming the BGM and clearing Selectinvalid;
        // this branch does not check assist.
        Time.timeScale = 1;//再開しなれよ
        SelectUI.SetActive(true);
        OptionUI.SetActive(false);
        TitleUI.SetActive(false);
        Rogo.SetActive(false);
        BManager = GameObject.Find("BGM Manager").GetComponent<BGMManager>();
        BManager.BGMPause(false);
        GManager.instance.Selectinvalid = false;
        break;

      case 39:
        // These two branches unpause like the resume branch but leave the BGM alone; they differ
        // only in the value given to canOparation, false here and true in the next branch.
        Time.timeScale = 1;
        SelectUI.SetActive(true);
        OptionUI.SetActive(false);
        TitleUI.SetActive(false);
        GManager.instance.canOparation = false;
        GManager.instance.Selectinvalid = false;
        Rogo.SetActive(false);
        break;

      case 40:
        Time.timeScale = 1;
        SelectUI.SetActive(true);
        OptionUI.SetActive(false);
        TitleUI.SetActive(false);
        Rogo.SetActive(false);
        GManager.instance.canOparation = true;
        GManager.instance.Selectinvalid = false;
        break;

      case 41://ポーズからタイトル
        // Leaves from the pause screen; timeScale must be reset before loading, since the pause
        // branch left it at 0.
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.Death = false;
        Time.timeScale = 1;
        FadeManager.Instance.LoadScene("TitleMenu", 0.5f);
        break;

      case 42:
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.Death = false;
        GManager.instance.level = 0;
        GManager.instance.Score = 0;
        GManager.instance.canOparation = true;
        // Starts the 99999 mode directly with the same reset as the mode-select branches, plus
        // timeScale 1 and a 0.5 second fade.
        GManager.instance.Stage = 99999;
        GManager.instance.cheat = false;
        GManager.instance.coin = 0;
        GManager.instance.killSlime = 0;
        Time.timeScale = 1;
        FadeManager.Instance.LoadScene("StageX", 0.5f);
        break;

      case 43://タイトルに戻る
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        GManager.instance.Death = false;
        Time.timeScale = 1;
        // Unlike the other title exits, this one also clears hereMissCount.
        GManager.instance.hereMissCount = 0;
        FadeManager.Instance.LoadScene("TitleMenu", 0.5f);
        break;

      case 44://攻略アシスト解除
        // Marks the current stage cleared, turns assist off and clears the miss count, then
        // reloads the run scene with the Stage number left as it is.
        GManager.instance.clearStgae[GManager.instance.Stage] = true;
        GManager.instance.assist = false;
        GManager.instance.hereMissCount = 0;
        FadeManager.Instance.LoadScene("RunScene", 0.1f);
        break;

      case 45:
        // Does the same as the previous branch, but also advances to the next stage and loads
        // StageX instead.
        GManager.instance.clearStgae[GManager.instance.Stage] = true;
        GManager.instance.assist = false;
        GManager.instance.hereMissCount = 0;
        GManager.instance.Stage++;
        FadeManager.Instance.LoadScene("StageX", 0.5f);
        break;
    }
  }
}
