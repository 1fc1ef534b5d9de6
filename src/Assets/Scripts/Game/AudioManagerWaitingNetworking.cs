/*
 * Does the same PlayerPrefs-backed mute handling as the main networking audio manager, but without
 * mute icons or toggle methods. It reads the stored Music value in Awake and the SoundEffects
 * value in Start, applies them to its two AudioSources, and plays a button click clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManagerWaitingNetworking : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so only the last instance loaded can be reached here.
    /// </summary>
    public static AudioManagerWaitingNetworking instance;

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
    private int soundEffects;
    private int music;

    private void Awake()
    {
        instance = this;
        sourceSoundEffect.mute = false;
        sourceMusic.mute = false;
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

    /// <summary>
    /// PlayOneShot lets overlapping clicks play together on the sound-effect source, and they are
    /// silent while that source is muted.
    /// </summary>
    public void OnClickButtons() {
        sourceSoundEffect.PlayOneShot(buttonAudio);
    }

    private void SoundEffectOnOff() {
        if (soundEffects == 1) {
            sourceSoundEffect.mute = false;
            Debug.Log("1");
        } else if (soundEffects == 0) {
            sourceSoundEffect.mute = true;
            Debug.Log("0");
        }
    }
    private void MusicOnOff() {
        if (music == 1) {
            sourceMusic.mute = false;
            Debug.Log("1");
        } else {
            sourceMusic.mute = true;
            Debug.Log("0");
        }
    }
}
