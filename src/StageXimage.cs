/*
 * Sets this sprite from the stage number once in Start. The tutorial and the three special modes
 * have their own sprites, and every other number indexes the Stage array.
 */
using UnityEngine;

public class StageXimage : MonoBehaviour
{
  private SpriteRenderer MainSpriteRenderer;
  [SerializeField]
  private Sprite Tutorial;
  [SerializeField]
  private Sprite[] Stage;
  [SerializeField]
  private Sprite Endless;
  [SerializeField]
  private Sprite JetPack;
  [SerializeField]
  private Sprite FEVER;
  void Start()
  {
    MainSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    switch (GManager.instance.Stage)
    {
      case 0://チュートリアル
        MainSpriteRenderer.sprite = Tutorial;
        break;
      
      case 999://Endless
        MainSpriteRenderer.sprite = Endless;
        break;

      case 9999://JetPack
        MainSpriteRenderer.sprite = JetPack;
        break;

      case 99999://Fever!
        MainSpriteRenderer.sprite = FEVER;
        break;

      default:
        // The array needs an entry at every stage number that can reach this branch; index 0 is
        // never read here.
        MainSpriteRenderer.sprite = Stage[GManager.instance.Stage];
        break;
    }
  }
}
