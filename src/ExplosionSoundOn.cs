/*
 * Each time the object is enabled, it plays its explosion sound at the current sound volume
 * setting.
 */
using UnityEngine;

public class ExplosionSoundOn : MonoBehaviour
{
    public AudioSource explosionSound;
    void OnEnable()
    {
        explosionSound.volume = StateSettings.InstanceSettings.audioController.soundVolume;
        explosionSound.Play();

    }
}
