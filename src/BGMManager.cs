/*
 * Plays, stops and pauses the background music on this object's AudioSource, and GManager's stage
 * number decides which playback path is used. Start fetches the source and stops it, so music
 * begins only when BGMStart is called.
 */
using UnityEngine;

public class BGMManager : MonoBehaviour {

    [SerializeField]
    AudioClip BGM;

    AudioSource audioSource;

    void Start () {

        audioSource = GetComponent<AudioSource>();
        // Stopping here silences anything the source began on its own, so playback waits for
        // BGMStart.
        BGMStop();
    }
    
    public void BGMStart() {
        
        // On stages other than 0, 999, 9999 and 99999 the serialized clip is fired with
        // PlayOneShot; on those four the clip already assigned to the source is started with Play.
        if (GManager.instance.Stage != 999 && GManager.instance.Stage != 9999 && GManager.instance.Stage != 0 && GManager.instance.Stage != 99999) {

            audioSource.PlayOneShot(BGM);

        } else {

            audioSource.Play();
        }
        
    }

    public void BGMStop() {
        
        audioSource.Stop();
    }

    public void BGMPause(bool pause) {


        // In stage 99999 a pause stops the music and resuming starts it again from the beginning.
        if (GManager.instance.Stage != 99999) {

            // Pause keeps the playback position, so UnPause continues from the same point.
            if (pause) {
            
                audioSource.Pause();
            } else {
            
                audioSource.UnPause();
            }
        
        } else {
        
            if (pause) {
            
                audioSource.Stop();

            } else {
            
                audioSource.Play();
            }
        
        }
    }
}
