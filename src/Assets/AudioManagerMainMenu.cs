/*
 * Exposes the main menu's effect source and coins clip through getters on a static instance, which
 * Awake sets and each later Awake replaces.
 */
using UnityEngine;

public class AudioManagerMainMenu : MonoBehaviour
{
    public static AudioManagerMainMenu instance;

    [SerializeField]
    private AudioSource sourceSoundEffect;
    public AudioSource SourceSoundEffectPro { get { return sourceSoundEffect; } }
    [SerializeField]
    private AudioClip coinsAudio;
    public AudioClip CoinsAudioPro { get { return coinsAudio; } }

    private void Awake()
    {
        instance = this;
    }
}
