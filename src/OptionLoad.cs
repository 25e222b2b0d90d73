/*
 * Fills a settings control with the current value when it becomes active, and for the label types
 * rewrites a text every frame; type picks which. The dropdown reads the quality index that
 * OptionTitle saves, and the sliders read the live volume and frame rate. Types 3 and 4 do nothing
 * on enable because their work is done in Update.
 */
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OptionLoad : MonoBehaviour
{
  private TMP_Dropdown dropdown;
  private Slider slider;

  [SerializeField] private TextMeshProUGUI Text;

  [SerializeField] private int type;//1でdropdownの値を入力 2でvolume入力 5でfps入力

  private void OnEnable()
  {

    switch (type)
    {
      case 1:
        dropdown = gameObject.GetComponent<TMP_Dropdown>();
        // Falls back to index 3 when no quality has been saved yet.
        dropdown.value = PlayerPrefs.GetInt("Quality",3);
        break;
      case 2:
        slider = gameObject.GetComponent<Slider>();
        slider.value = AudioListener.volume;
        break;
      case 3:
      case 4:
        break;
      case 5:
        slider = gameObject.GetComponent<Slider>();
        // A target frame rate of 0 (or the engine default of -1) means no limit, shown on the
        // slider as 121, one step past the highest fixed value.
        if (Application.targetFrameRate <= 0)//無制限の時
        {
          slider.value = 121;
        }
        else
        {
          slider.value = Application.targetFrameRate;
        }
        break;
    }
  }
  private void Update()
  {
    if (type == 3)
    {
      Text.text = Mathf.Round(AudioListener.volume * 100).ToString() + "%";
    }
    if (type == 4)
    {
      // A rate of 121 is turned back into 0, and the check below then shows the unlimited label
      // for it.
      if (Mathf.Round(Application.targetFrameRate) == 121)
      {
        Application.targetFrameRate = 0;
      }
      else
      {
      Text.text = Mathf.Round(Application.targetFrameRate).ToString() + "fps";
      }
      if (Mathf.Round(Application.targetFrameRate) <= 0)
      {
        Text.text = "無制限";
      }
    }
  }
}
