/*
 * Shows the end-of-round panels in the play scene through a static instance that Ball calls. Each
 * result first tries a "video" ad and shows the clear or fail panel from the ad callback. When no
 * ad can be shown, the panel appears at once. The clear panel reveals one star image per collected
 * gem, spaced by a short wait.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class UIControll : MonoBehaviour {

    public static UIControll uiControll;
    /// <summary>
    /// Set by Ball before ShowAdsMissionClear; star must hold at least this many images.
    /// </summary>
    public int countStar;
    public List<Image> star;
    public GameObject missionClear;
    public GameObject missionFail;

    private void Awake()
    {
        if (uiControll == null)
        {
            uiControll = this;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape leaves the round and returns to the menu scene.
            Application.LoadLevel("StartGame");
        }
    }

    public void ShowAdsMissionClear()
    {
        if (Advertisement.isSupported && Advertisement.IsReady())
        {
            ShowOptions opt = new ShowOptions();
            opt.resultCallback = HandleShowResult;
            Advertisement.Show("video", opt);
        }
        else
        {
            ShowMissionClear();
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // All three results lead to the panel, so the round ends however the ad closes.
            case ShowResult.Finished:
            case ShowResult.Failed:
            case ShowResult.Skipped:

                ShowMissionClear();
                break;
        }
    }

    public void ShowMissionClear()
    {
        // Run as a coroutine so the stars can appear one after another across frames.
        StartCoroutine(ActiveStar());
    }

    public IEnumerator ActiveStar()
    {
        missionClear.SetActive(true);
        for (int i = 0; i < countStar; i++)
        {
            star[i].gameObject.SetActive(true);
            SoundControll.sound.PlaySound(Clip.Star);
            // Stars appear 0.3 s apart: with countStar 3 they show at 0, 0.3 and 0.6 s.
            yield return new WaitForSeconds(0.3f);
        }
    }

    public void ShowAdsFail()
    {
        if (Advertisement.isSupported && Advertisement.IsReady())
        {
            ShowOptions opt = new ShowOptions();
            opt.resultCallback = HandleShowResultFail;
            Advertisement.Show("video", opt);
        }
        else
        {
            missionFail.SetActive(true);
        }
    }

     void HandleShowResultFail(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
            case ShowResult.Failed:
            case ShowResult.Skipped:

                missionFail.SetActive(true);
                break;
        }
    }
}
