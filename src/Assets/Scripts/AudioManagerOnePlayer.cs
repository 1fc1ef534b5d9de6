/*
 * Holds the one-player scene's effect and music sources and its voice clips, handing them out
 * through read-only getters, and plays one-shots on the effect source. Awake sets the static
 * instance, so callers need that Awake to have run; a later Awake replaces it.
 */
using UnityEngine;

public class AudioManagerOnePlayer : MonoBehaviour
{
    public static AudioManagerOnePlayer instance;

    [SerializeField]
    private AudioSource sourceEffect;
    public AudioSource SourceEffectPro { get { return sourceEffect; } }
    [SerializeField]
    private AudioSource sourceMusic;
    public AudioSource SourceMusicPro { get { return sourceMusic; } }

    /// <summary>
    /// Initialized with 37 slots, so the getter gives a non-null array even when nothing is
    /// assigned, though its entries can still be null.
    /// </summary>
    [SerializeField]
    private AudioClip[] englishAudio = new AudioClip[37];
    public AudioClip[] EnglishAudioPro { get { return englishAudio; } }
    [SerializeField]
    private AudioClip[] arabicAudio = new AudioClip[51];
    public AudioClip[] ArabicAudioPro { get { return arabicAudio; } }
    [SerializeField]
    private AudioClip knockKnock;
    public AudioClip KnockKnockPro { get { return knockKnock; } }

    [SerializeField]
    private AudioClip xoCharDrow, winLineDrow;
    /// <summary>
    /// S7S's lines when he wins or loses: English 0, Arabic 1
    /// </summary>
    [SerializeField]
    private AudioClip[] s7sWinArray = new AudioClip[2];
    [SerializeField]
    private AudioClip[] s7sLoseArray = new AudioClip[2];

    private void Awake()
    {
        instance = this;
    }
    public void XOCharDrowAudio()
    {
        sourceEffect.PlayOneShot(xoCharDrow);
    }
    public void WinLineDrowAudio()
    {
        sourceEffect.PlayOneShot(winLineDrow);
    }
    /// <summary>
    /// With the two-slot arrays as initialized, language must be 0 or 1. Any other value throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void AudioS7sWin(int language)
    {
        sourceEffect.PlayOneShot(s7sWinArray[language]);
    }
    public void AudioS7sLose(int language)
    {
        sourceEffect.PlayOneShot(s7sLoseArray[language]);
    }
}
