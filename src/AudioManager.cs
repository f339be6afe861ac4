/*
 * Keeps one AudioManager reachable through instance and plays the button click clip through its
 * audio source, but only while isSoundEnabled is true. The first copy to wake becomes instance,
 * and any later copy destroys its whole GameObject.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    #region Singleton
    public static AudioManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    #endregion

    public bool isSoundEnabled = true;

    public AudioSource audioSource;
    public AudioClip buttonClickClip;

    public Sprite SoundOnImg;
    public Sprite SoundOffImg;

    public void ToggleSoundStatus(bool _enabled)
    {
        isSoundEnabled = _enabled;
    }

    public void PlayButtonClickSound()
    {
        // Silent while sound is switched off.
        if (isSoundEnabled)
        {
            // The click clip is assigned again before each play, so the source plays the click
            // even if its clip was changed elsewhere.
            audioSource.clip = buttonClickClip;
            audioSource.Play();
        }
    }
}
