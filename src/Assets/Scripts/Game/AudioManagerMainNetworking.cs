/*
 * Stores the music and sound-effect mute settings in PlayerPrefs as 1 (on) or 0 (off), applies
 * them to two AudioSources and shows a mute icon for each one that is muted. Music is loaded and
 * applied in Awake, and sound effects in Start. The two toggle methods, meant for UI buttons, flip
 * the value, save it and apply it again through the matching OnOff method.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManagerMainNetworking : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the instance that woke most recently replaces any earlier one.
    /// </summary>
    public static AudioManagerMainNetworking instance;
    [SerializeField]
    private AudioSource sourceSoundEffect;
    public AudioSource SourceSoundEffectPro
    {
        get { return sourceSoundEffect; }
        set { sourceSoundEffect = value; }
    }
    [SerializeField]
    private AudioSource sourceMusic;
    [SerializeField]
    private AudioClip buttonAudio;
    [SerializeField]
    private Image imageSoundEffectMute;
    [SerializeField]
    private Image imageMusicMute;

    private int soundEffects;
    private int music;

    private void Awake() {
        instance = this;
        sourceSoundEffect.mute = false;
        sourceMusic.mute = false;
        // A missing key is created as 1, so music starts unmuted on first run.
        if (!PlayerPrefs.HasKey("Music")) {
            PlayerPrefs.SetInt("Music", 1);
            music = 1;
        } else {
            music = PlayerPrefs.GetInt("Music");
        }
        MusicOnOff();
    }
    private void Start() {
        if (!PlayerPrefs.HasKey("SoundEffects")) {
            PlayerPrefs.SetInt("SoundEffects", 1);
            soundEffects = 1;
        } else {
            soundEffects = PlayerPrefs.GetInt("SoundEffects");
        }
        SoundEffectOnOff();
    }
    //Button . OnClick
    public void OnClickButtons() {
        sourceSoundEffect.PlayOneShot(buttonAudio);
    }
    /// <summary>
    /// Flips 0 to 1 and 1 to 0; any other stored value is left unchanged and is still written back.
    /// </summary>
    public void SoundEffectMute() {
        if (soundEffects == 0) {
            soundEffects = 1;
        }
        else if (soundEffects == 1) {
            soundEffects = 0;
        }
        PlayerPrefs.SetInt("SoundEffects", soundEffects);
        SoundEffectOnOff();
    }
    public void MusicMute() {
        if (music == 0) {
            music = 1;
        }
        else if (music == 1) {
            music = 0;
        }
        PlayerPrefs.SetInt("Music", music);
        MusicOnOff();
    }
    /// <summary>
    /// Only 1 and 0 are handled, so any other value leaves the source and icon as they are, unlike
    /// MusicOnOff, which treats every value but 1 as muted.
    /// </summary>
    private void SoundEffectOnOff() {
        if (soundEffects == 1) {
            sourceSoundEffect.mute = false;
            imageSoundEffectMute.gameObject.SetActive(false);
            Debug.Log("1");
        }
        else if (soundEffects == 0) {
            sourceSoundEffect.mute = true;
            imageSoundEffectMute.gameObject.SetActive(true);
            Debug.Log("0");
        }
    }
    private void MusicOnOff() {
        if (music == 1) {
            sourceMusic.mute = false;
            imageMusicMute.gameObject.SetActive(false);
            Debug.Log("1");
        }
        else {
            sourceMusic.mute = true;
            imageMusicMute.gameObject.SetActive(true);
            Debug.Log("0");
        }
    }
}
