/*
 * Holds the game's audio sources and plays each effect only while GameManager's global isSound
 * flag is on, so callers don't check it themselves. Background music has two entry points.
 * BGMusicSound pauses and resumes without looking at the flag. BGMusic respects the flag and stops
 * outright when sound is off or it is asked to.
 */
using UnityEngine;

public class GameSound : MonoBehaviour
{
    public AudioSource bgm;
    public AudioSource clickAudio;
    public AudioSource flyAudio;
    public AudioSource starAudio;
    public AudioSource successStarAudio;

    public AudioSource vectorAudio;
    public AudioSource enterEnemyAudio;
    public AudioSource failAudio;
    public AudioSource daodaAudio;

    /// <summary>
    /// Pause keeps the playback position, so a later true resumes mid-track. The isPlaying check
    /// keeps a running track from restarting.
    /// </summary>
    public void BGMusicSound(bool b)
    {
        if (b)
        {
            if (!bgm.isPlaying)
            {
                bgm.Play();

            }
        }
        else
        {
            bgm.Pause();
        }
    }

    /// <summary>
    /// Stop rewinds the track, so the next start plays from the beginning. Looping is switched on
    /// whenever playback starts here.
    /// </summary>
    public void BGMusic(bool b)
    {

        if (GameManager.instance.isSound && b == true)
        {
            if (!bgm.isPlaying)
            {
                bgm.Play();
                bgm.loop = true;
            }
        }
        else
        {
            bgm.Stop();
        }
    }

    public void ButtonSound()
    {
        if (GameManager.instance.isSound)
        {
            clickAudio.Play();
        }
    }

    public void FlySound()
    {
        if (GameManager.instance.isSound)
        {
            flyAudio.Play();
        }
    }

    public void StarSound()
    {
        if (GameManager.instance.isSound)
        {
            starAudio.Play();
        }
    }

    public void SuccessStarSound()
    {
        if (GameManager.instance.isSound)
        {
            successStarAudio.Play();
        }
    }
    /// <summary>
    /// The background track is stopped first so this clip plays alone; nothing in this method
    /// restarts the music.
    /// </summary>
    public void VectorSound()
    {
        if (GameManager.instance.isSound)
        {
            bgm.Stop();
            vectorAudio.Play();
        }
    }

    public void EnterEnemySound()
    {
        if (GameManager.instance.isSound)
        {
            enterEnemyAudio.Play();
        }
    }

    public void FailSound()
    {
        if (GameManager.instance.isSound)
        {
            failAudio.Play();
        }
    }

    public void DaodaSound()
    {
        if (GameManager.instance.isSound)
        {
            daodaAudio.Play();
        }
    }
}
