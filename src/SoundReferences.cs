/*
 * Holds audio sources and clips that gameplay scripts look up in their parents to play and mute
 * sounds.
 */
using UnityEngine;

public class SoundReferences : MonoBehaviour 
{
    public AudioSource sound_source;
    public AudioSource music_source;
    public AudioSource drone_source;
    public AudioClip level_complete_sound;
    public AudioClip level_fail_sound;
    public AudioClip button_sound;
    public AudioClip blast_sound;
}
