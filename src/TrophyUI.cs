/*
 * Shows the unearned sprite until achievements[UInum] becomes true, then switches to the earned
 * one and never switches back.
 */
using UnityEngine;
using UnityEngine.UI;


public class TrophyUI : MonoBehaviour
{
  [SerializeField] private Sprite Held;
  [SerializeField] private Sprite notHeld;
  [SerializeField] private int UInum;
  private Image image;

  private void Awake()
  {
    image = GetComponent<Image>();
    image.sprite = notHeld;
  }
  private void Update()
  {
    if (GManager.instance.achievements[UInum])
    {
      image.sprite = Held;
    }
  }
}
