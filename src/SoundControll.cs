using UnityEngine;
using UnityEngine.UI;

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

    private int stt;

    private void Awake()
    {
        if (sound == null)
        {
            sound = this;
        }

        stt = PlayerPrefs.GetInt("sound");
        if (stt != 0)
        {
            GetComponent<AudioSource>().enabled = false;
        }
    }

    public void PlaySound(Clip s)
    {
        if (stt != 0)
        {
            return;
        }

        switch (s)
        {
            case Clip.Connected:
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
