/*
 * Runs the gameplay scene's UI: the pause, fail and complete panels, sound toggles, camera
 * switching, level progress in PlayerPrefs, and the ad calls made around them. Start publishes the
 * first instance as the static _instance, so other scripts can call FailedFun or CompleteFun on
 * it. CompleteFun and FailedFun are guarded by the IsFail and IsComp flags, so whichever outcome
 * is recorded first decides the level. preAdPanel shows an intermission panel and starts AdsShow,
 * and Update hides that panel once any of the static AdsTypeAndDefaultSetting flags is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager_GP : MonoBehaviour
{
    public static UIManager_GP _instance;
    /// <summary>
    /// IsFail is set only by FailedFun, while IsComp must be set true elsewhere before CompleteFun
    /// awards anything.
    /// </summary>
    public bool IsFail,IsComp;
    public GameObject Pause_Panel, Fail_Panel, Complete_Panel;
    /// <summary>
    /// Points per level, indexed directly by levelno, so it needs an entry for every level number
    /// in use.
    /// </summary>
    public int[] CompletePoints;
    public Text CompletePointsText;
    public int levelno;
    public Button Sound_btn, SoundOff_btn;
    public GameObject PreAdPanel;
    public Sprite pauseSprite, CompleteSprite, FailSprite;

    /// <summary>
    /// CamSt cycles through the first three entries, so the array needs at least three cameras.
    /// </summary>
    public GameObject[] camera;
    public int index1;
    void Start()
    {
        Time.timeScale = 1;
        index1 = 0;

        if (!_instance)
            _instance = this;

        levelno = PlayerPrefs.GetInt("level");
        AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
        AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
    }

    void Update()
    {
        // Polls every frame, and once a flag is seen while the panel is up, it hides the panel and
        // calls ClassDefaultSetting.
        if (AdsTypeAndDefaultSetting.isPause || AdsTypeAndDefaultSetting.islevelcomplete || AdsTypeAndDefaultSetting.islevelFailed)
        {
            if (PreAdPanel.activeSelf)
            {
                PreAdPanel.SetActive(false);
                AdsTypeAndDefaultSetting.ClassDefaultSetting();

            }
        }
    }

    public void GamePlay(string btn_name)
    {
        if (btn_name == "Resume")
        {
            Pause_Panel.SetActive(false);
            AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
            AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
        }
        else if (btn_name == "Home")
        {

            // Loads build index 0. Names other than Resume, Home and Restart fall through and do
            // nothing.
            SceneManager.LoadScene(0);

        }
        else if (btn_name == "Restart")
        {
            SceneManager.LoadScene("GamePlay");
        }
    }

    public void CompleteFun()
    {
        AudioManager._instance.stopMusic();
        // Points and unlocks are given only when the level is marked complete and no failure was
        // recorded first. The music stop and the ads run either way.
        if (!IsFail && IsComp)
        {
            Complete_Panel.SetActive(true);
            if (levelno == 10 || levelno == 11 || levelno == 12 || levelno == 13 || levelno == 14)
            {
                GameObject.Find("All Audio Sources").SetActive(false);

            }
            CompletePointsText.text = CompletePoints[levelno].ToString();
            PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + CompletePoints[levelno]);

            // Standard World.

            if (levelno >= 0 && levelno < 5)
            {
                Debug.Log("1");
                // Each world keeps its own counter and subtracts its base level from levelno. For
                // example, with levelno 2 and Level1 at 3, 3 >= 3 holds and Level1 becomes 4.
                // Replaying with Level1 at 5 leaves it unchanged.
                if (levelno + 1 >= PlayerPrefs.GetInt("Level1"))
                {
                    Debug.Log("2");
                    PlayerPrefs.SetInt("Level1", PlayerPrefs.GetInt("Level1") + 1);
                    PlayerPrefs.Save();
                }
            }

            // Jungle World.

            if (levelno >= 5 && levelno < 10)
            {
                Debug.Log("3");
                // Jungle levels start at 5. For example, levelno 7 with Level2 at 3 gives 8 >= 8,
                // so Level2 becomes 4.
                if (levelno + 1 >= 5 + PlayerPrefs.GetInt("Level2"))
                {
                    Debug.Log("4");
                    PlayerPrefs.SetInt("Level2", PlayerPrefs.GetInt("Level2") + 1);
                    PlayerPrefs.Save();
                }
            }

            // Desert World.

            if (levelno >= 10 && levelno < 15)
            {
                Debug.Log("5");
                if (levelno + 1 >= 10 + PlayerPrefs.GetInt("Level3"))
                {
                    Debug.Log("6");
                    PlayerPrefs.SetInt("Level3", PlayerPrefs.GetInt("Level3") + 1);
                    PlayerPrefs.Save();
                }
            }
        }

        // Ads Call.
        AdsManager.Instance.ShowAdmobSmallBannerTopRight();
        StartCoroutine(DelayOne());
    }

    IEnumerator DelayOne()
    {
        // Waits in scaled time, so the wait stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(0.5f);
        AdsManager.Instance.ShowUnityVungleFB_IntersitialAds();
        yield return null;
    }

    public void PauseFun()
    {
        Pause_Panel.SetActive(true);
        AdsManager.Instance.ShowAdmobSmallBannerTopRight();
        AdsManager.Instance.ShowUnityVungleFB_IntersitialAds();
    }

    public void FailedFun()
    {
        AudioManager._instance.stopMusic();

        // Only the first outcome opens the fail panel. Setting IsFail also blocks a later
        // CompleteFun from awarding points.
        if (!IsFail && !IsComp)
        {
            IsFail = true;
            Fail_Panel.SetActive(true);
        }
        AdsManager.Instance.ShowAdmobSmallBannerTopRight();
        AdsManager.Instance.ShowUnityVungleFB_IntersitialAds();
    }

    public void NextFun()
    {
        // Saves IsNext as 1 before the scene change, so the value is stored on disk when the next
        // scene loads.
        PlayerPrefs.SetInt("IsNext", 1);
        PlayerPrefs.Save();
        SceneManager.LoadScene("New Main");
    }
    public void CamSt()
    {
        // Steps the index 0→1→2→0, turns the new camera on and the previous one off. From 2 it
        // wraps to 0 and disables camera[2]. The first call, from index 0, enables camera[1] and
        // disables camera[0].
        index1++;
        if (index1 == 3)
        {
            index1 = 0;
        }
        if (index1 == 0)
        {
            camera[index1].SetActive(true);
            camera[index1 + 2].SetActive(false);
        }
        else
        {
            camera[index1].SetActive(true);
            camera[index1 - 1].SetActive(false);
        }
    }

    public void RateUsFun()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.truckgame");
    }

    public void SoundOff()
    {
        // Pauses all audio through the listener and swaps which toggle button is visible. SoundOn
        // reverses both.
        AudioListener.pause = true;
        Sound_btn.gameObject.SetActive(false);
        SoundOff_btn.gameObject.SetActive(true);
    }

    public void SoundOn()
    {
        AudioListener.pause = false;
        Sound_btn.gameObject.SetActive(true);
        SoundOff_btn.gameObject.SetActive(false);
    }
    public void preAdPanel(string action)
    {
        // Each action picks its sprite and an AdsShow index: Pause gives 0, Comp gives 1 and Fail
        // gives 2. Any other string does nothing.
        if (action == "Pause")
        {
            PreAdPanel.transform.GetChild(0).GetComponent<Image>().sprite = pauseSprite;
            StartCoroutine(AdsShow(0));
            PreAdPanel.SetActive(true);
        }
        else if (action == "Comp")
        {
            PreAdPanel.SetActive(true);
            PreAdPanel.transform.GetChild(0).GetComponent<Image>().sprite = CompleteSprite;
            StartCoroutine(AdsShow(1));
        }
        else if (action == "Fail")
        {
            PreAdPanel.transform.GetChild(0).GetComponent<Image>().sprite = FailSprite;
            PreAdPanel.SetActive(true);
            StartCoroutine(AdsShow(2));

        }
    }
    IEnumerator AdsShow(int index)
    {
        AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
        AdsManager.Instance.ShowAdmobSmallBannerTopRight();
        // Uses unscaled time, so the wait still ends while the game is paused.
        yield return new WaitForSecondsRealtime(0.3f);
        if (index == 0)
        {
            AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.Pause);
        }
        else if (index == 1)
        {
            AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelcomplete);
        }
        else if (index == 2)
        {
            AdsManager.Instance.ShowLevelFailedAds();
        }
    }
    IEnumerator lateAdCallPause()
    {
        yield return new WaitForSecondsRealtime(1.5f);
        PreAdPanel.SetActive(false);
        AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.Pause);
        yield return null;
    }
    IEnumerator lateAdCallComp()
    {
        yield return new WaitForSecondsRealtime(1.5f);
        PreAdPanel.SetActive(false);
        AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelcomplete);
        yield return null;
    }
    IEnumerator lateAdCallFail()
    {
        yield return new WaitForSecondsRealtime(1.5f);
        PreAdPanel.SetActive(false);
        AdsManager.Instance.ShowLevelFailedAds();
        yield return null;
    }
}
