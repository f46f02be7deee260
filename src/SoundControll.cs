/*
 * Plays the game's one-shot effects, chosen by enum, through a single static instance. Nothing
 * plays while the stored "sound" preference is nonzero, and that setting also disables the
 * attached AudioSource.
 */
using UnityEngine;

public enum Clip
{
    Connected,
    Hold,
    Star,
    Collis
}

public class SoundControll : MonoBehaviour {

    public static SoundControll sound;

    public AudioClip Connectef;
    public AudioClip Hold;
    public AudioClip Star;
    public AudioClip Collis;

    private int soundSetting;

    private void Awake()
    {
        // The first instance keeps the static slot. A destroyed one from an earlier scene compares
        // equal to null in Unity, so a reloaded scene's instance takes over.
        if (sound == null)
        {
            sound = this;
        }

        // Read only once here, so a changed preference applies only after this object is created
        // again.
        soundSetting = PlayerPrefs.GetInt("sound");
        if (soundSetting != 0)
        {
            GetComponent<AudioSource>().enabled = false;
        }
    }

    public void PlaySound(Clip s)
    {
        if (soundSetting != 0)
        {
            return;
        }

        switch (s)
        {
            case Clip.Connected:
                // PlayClipAtPoint plays through a temporary object, so overlapping effects do not
                // cut each other off.
                AudioSource.PlayClipAtPoint(Connectef, transform.position);
                break;

            case Clip.Hold:
                AudioSource.PlayClipAtPoint(Hold, transform.position);
                break;

            case Clip.Star:
                AudioSource.PlayClipAtPoint(Star, transform.position);
                break;

            case Clip.Collis:
                AudioSource.PlayClipAtPoint(Collis, transform.position);
                break;
        }
    }
}
