/*
 * Starts this object's AudioSource once, on the first frame GManager reports that the run has
 * started. played keeps it from restarting later.
 */
using UnityEngine;

public class loopBGM : MonoBehaviour
{
    private AudioSource audioSource;

    private bool played;

    void Update()
    {
        if (GManager.instance.Start && !played)
        {
            audioSource = GetComponent<AudioSource>();
            audioSource.Play();
            played = true;
        }
    }
}
