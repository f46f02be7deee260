/*
 * Drives the start menu. It sets up ads, mirrors the "sound" preference on the toggle icon and the
 * music source, and lets the player pick any level from the first up to the highest unlocked one.
 * It then loads the play scene with that choice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class StartGame : MonoBehaviour {

    public Image imgSound;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public Text txtLv;

    private AudioSource aus;
    /// <summary>
    /// lv is the highest unlocked level index and nowlv the selected one; both are zero-based.
    /// </summary>
    private int lv;
    private int nowlv;

    private void Awake()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_GAME_ID");
        }

        aus = GetComponent<AudioSource>();

        if (PlayerPrefs.GetInt("sound") != 0)
        {
            imgSound.sprite = SoundOff;
            aus.Pause();
        }

        nowlv = lv = PlayerPrefs.GetInt("lv");
        // Shown one-based, so index 0 reads as 1.
        txtLv.text = "" + (lv + 1);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void SwitchSound()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            imgSound.sprite = SoundOff;
            aus.Pause();
            // Any nonzero value means muted; SoundControll reads it the same way.
            PlayerPrefs.SetInt("sound", 123);
        }
        else
        {
            imgSound.sprite = SoundOn;
            aus.Play();
            PlayerPrefs.SetInt("sound", 0);
        }
    }

    public void Rate5Star()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shoottheball");
    }

    public void next()
    {
        nowlv++;
        // Kept within the unlocked range: with lv 2, pressing next at 2 stays at 2.
        nowlv = Mathf.Clamp(nowlv, 0, lv);
        txtLv.text = "" + (nowlv + 1);
    }

    public void Prev()
    {
        nowlv--;
        nowlv = Mathf.Clamp(nowlv, 0, lv);
        txtLv.text = "" + (nowlv + 1);
    }

    public void VaoGame()
    {
        // creatMap reads this key when the play scene loads.
        PlayerPrefs.SetInt("nowlv", nowlv);
        Application.LoadLevel("GamePlay");
    }
}
