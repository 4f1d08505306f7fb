/*
 * Mutes or unmutes all game audio through AudioListener.volume and shows the matching sprite on a
 * button. The on/off state is stored under the active scene's name, so each scene keeps its own
 * setting. The state is read when the component is enabled, defaulting to on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DiscoSoundToggle : MonoBehaviour {

    private bool isAudioOn;
    public Sprite imageOn;
    public Sprite imageOff;
    public Image songButtonImage;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable() {
        isAudioOn = PlayerPrefsProxy.GetBool(string.Format("{0}", SceneManager.GetActiveScene().name), true);
        if (isAudioOn) {
            AudioListener.volume = 1;
            songButtonImage.sprite = imageOn;
        } else {
            AudioListener.volume = 0;
            songButtonImage.sprite = imageOff;
        }
    }

    /// <summary>
    /// Flips the state, then applies the volume and sprite and saves the new value to PlayerPrefs
    /// at once.
    /// </summary>
    public void OnToggle() {
        isAudioOn = !isAudioOn;

        if (isAudioOn) { 
            AudioListener.volume = 1;
            songButtonImage.sprite = imageOn;
            PlayerPrefsProxy.SetBool(string.Format("{0}", SceneManager.GetActiveScene().name), true);
            PlayerPrefs.Save();
        } else {
            AudioListener.volume = 0;
            songButtonImage.sprite = imageOff;
            PlayerPrefsProxy.SetBool(string.Format("{0}", SceneManager.GetActiveScene().name), false);
            PlayerPrefs.Save();
        }        
    }
}
