/*
 * Shows either the keyboard UI or the controller UI, chosen from GManager.instance.inputType; any
 * input type other than Keyboard counts as controller.
 */
using UnityEngine;

public class PlatformUI : MonoBehaviour
{

  [Header("キーボード操作時のUI")]
  [SerializeField] private GameObject keyboardUI;

  [Header("コントローラー操作時のUI")]
  [SerializeField] private GameObject controllerUI;

  [Header("モバイル操作時、このUIを隠さない")]
  [SerializeField] private bool mask;

  [Header("モバイル操作時、隠す処理のみを実行")]
  [SerializeField] private bool onlyMask;
  private void OnEnable()
  {
    if (GManager.instance.inputType == GManager.InputType.Keyboard)
    {
      keyboardUI.SetActive(true);
      controllerUI.SetActive(false);
    }
    else
    {
      keyboardUI.SetActive(false);
      controllerUI.SetActive(true);
    }
  }

  private void Update()
  {
    // Checked again every frame, so the shown UI follows an input change while this object stays
    // active.
    if (GManager.instance.inputType == GManager.InputType.Keyboard)
    {
      keyboardUI.SetActive(true);
      controllerUI.SetActive(false);
    }
    else
    {
      keyboardUI.SetActive(false);
      controllerUI.SetActive(true);
    }
  }
}
