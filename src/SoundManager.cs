/*
 * Plays a clip on the shared AudioSource when sound is on, replacing whatever clip was playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public GameManagerData gameData;
    public AudioSource audioSound;

    public void PlayAudio(AudioClip audi)
    {
        if(gameData.sound)
        {
            audioSound.clip = audi;
       audioSound.Play();
        }
        
    }
}
