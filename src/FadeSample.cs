/*
 * Has the FadeManager singleton load Scene1, passing 2.0f as its second argument.
 */
using UnityEngine;


/// <summary>
/// FadeManagerによるシーン遷移を行います
/// </summary>
public class FadeSample : MonoBehaviour
{

    public void FadeScene()
    {
        FadeManager.Instance.LoadScene("Scene1", 2.0f);
    }
}
