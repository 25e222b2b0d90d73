/*
 * Advances GManager.instance.Stage by one, clears the Start and GOAL flags, and fades into the
 * StageX scene over two seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene : MonoBehaviour
{
    public void NextStage()
    {
        Debug.Log("a");
        GManager.instance.Stage += 1;
        GManager.instance.Start = false;
        GManager.instance.GOAL = false;
        FadeManager.Instance.LoadScene("StageX", 2f);
    }
}
