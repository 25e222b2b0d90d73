using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades the screen to black and back, changing the scene while it is black. Made on first use
/// and kept across scene loads.
/// </summary>
public class FadeManager : MonoBehaviour
{
    private static FadeManager instance;

    public static FadeManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("FadeManager");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<FadeManager>();
            }
            return instance;
        }
    }

    //画面を覆う黒の不透明度(0で透明、1で真っ黒)、描画はエンジンがする
    public float fadeAlpha;

    /// <summary>
    /// Fades out over interval seconds, loads the scene, then fades back in over the same time.
    /// </summary>
    public void LoadScene(string scene, float interval)
    {
        StartCoroutine(Fade(scene, interval));
    }

    /// <summary>
    /// Fades out and back in with no scene change.
    /// </summary>
    public void Load(float interval)
    {
        StartCoroutine(Fade(null, interval));
    }

    private IEnumerator Fade(string scene, float interval)
    {
        for (float time = 0f; time < interval; time += Time.deltaTime)
        {
            fadeAlpha = time / interval;
            yield return null;
        }
        fadeAlpha = 1f;
        if (scene != null) SceneManager.LoadScene(scene);
        for (float time = 0f; time < interval; time += Time.deltaTime)
        {
            fadeAlpha = 1f - time / interval;
            yield return null;
        }
        fadeAlpha = 0f;
    }
}
