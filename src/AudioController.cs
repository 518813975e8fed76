/*
 * Slider callbacks copy the UI values into stored volumes. The music volume also goes straight to
 * its audio source, while the sound volume is only stored for other scripts to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour
{
    public Slider musicSlider;
    public Slider soundSlider;
    public float musicVolume;
    public float soundVolume;
    public AudioSource music;

    public void onMusicVolumeChange()
    {
        musicVolume = musicSlider.value;
        music.volume = musicVolume;
    }
    public void onSoundVolumeChange()
    {
        soundVolume = soundSlider.value;
    }
}
