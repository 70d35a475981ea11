/*
 * Keeps the static blockDie source, which Block plays, at the sound slider's value every frame.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioSource blockDie;
    public SliderController sound;

    void Awake()
    {
        blockDie = GetComponent<AudioSource>();
    }

    void Update()
    {
        blockDie.volume = sound.value;
    }
}
