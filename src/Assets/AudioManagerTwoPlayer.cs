/*
 * Plays its two clips as one-shots on one effect source. Callers reach it through the static
 * instance that Awake sets, so that Awake must have run first.
 */
using UnityEngine;

public class AudioManagerTwoPlayer : MonoBehaviour
{
    public static AudioManagerTwoPlayer instance;

    [SerializeField]
    private AudioSource sourceSoundEffect;
    [SerializeField]
    private AudioClip xoCharDrow, winLineDrow;

    private void Awake()
    {
        instance = this;
    }
    public void XOCharDrowAudio()
    {
        sourceSoundEffect.PlayOneShot(xoCharDrow);
    }
    public void WinLineDrowAudio()
    {
        sourceSoundEffect.PlayOneShot(winLineDrow);
    }
}
