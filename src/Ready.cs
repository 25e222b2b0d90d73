/*
 * Runs the stage opening. With assist on, the text is cleared and the object stays; otherwise
 * RStart fires after 2.5 seconds, shows the start text and destroys the object 1.5 seconds later.
 * Start gives stage 6 the second skybox and every other stage the first.
 */
using TMPro;
using UnityEngine;

public class Ready : MonoBehaviour
{
  [SerializeField] private TextMeshProUGUI cardNameText;
  [SerializeField] public Material skybox1;
  [SerializeField] public Material skybox2;

  private void Awake()
  {
    if (GManager.instance.assist)//アシスト有り時
    {
      cardNameText.text = "";//スター表示
    }
    else//アシスト無し時
    {
      // Invoke finds the method by its name string, so renaming RStart would stop the start text
      // from appearing.
      Invoke("RStart", 2.5f);
    }
  }


  private void Start()
  {
    switch (GManager.instance.Stage)
    {
      case 0:
        RenderSettings.skybox = skybox1;
        break;
      case 1:
        RenderSettings.skybox = skybox1;
        break;
      case 2:
        RenderSettings.skybox = skybox1;
        break;
      case 3:
        RenderSettings.skybox = skybox1;
        break;
      case 4:
        RenderSettings.skybox = skybox1;
        break;
      case 5:
        RenderSettings.skybox = skybox1;
        break;
      case 6:
        RenderSettings.skybox = skybox2;
        break;

      default:
        RenderSettings.skybox = skybox1;
        break;
    }
  }

  private void RStart()
  {
    cardNameText.text = "Start";
    Destroy(this.gameObject, 1.5f);
  }
}
