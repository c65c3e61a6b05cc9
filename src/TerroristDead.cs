/*
 * Plays one random clip from DeadSounds when sound is enabled, then removes its object after
 * deadTime seconds.
 */
using UnityEngine;
using UnityEngine.AI;

public class TerroristDead : MonoBehaviour
{
    private AudioSource Audios;
    public AudioClip[] DeadSounds;
    public float deadTime = 3.0f;

    void Start()
    {
        if (Constants.IsSoundOn())
        {
            Audios = GetComponent<AudioSource>();
            Audios.PlayOneShot(DeadSounds[Random.Range(0, DeadSounds.Length)]);
        }
        Destroy(gameObject, deadTime);
    }
}
