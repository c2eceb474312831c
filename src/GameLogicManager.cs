/*
 * Drives the scene's state: Start pairs a random icon and link for the install button, may request
 * ads, and shows or hides the camera-choice buttons from a saved flag. The scrolling scripts read
 * isStartGame, IsEndGame and speed every frame, and setting IsEndGame to true switches the scene
 * to the game-over view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameLogicManager : SingletonMono<GameLogicManager>
{
    public float speed;

    public bool isStartGame;

    private bool isEndGame;

    private GameObjectManager manage;

    private int score;

    /// <summary>
    /// Only setting true does anything beyond storing the value, and that work repeats each time
    /// true is set.
    /// </summary>
    public bool IsEndGame
    {
        get
        {
            return isEndGame;
        }

        set
        {
            isEndGame = value;
            if(isEndGame)
            {
                // One index serves both lists so icon and URL stay paired, which means lstIcon
                // needs at least lstURL.Count entries.
                rand = Random.Range(0, lstURL.Count);
                btnInstallEnd.Init(lstIcon[rand], lstURL[rand]);
                manage.camera.GetComponent<Animator>().enabled = true;
                manage.overAnimation.SetActive(true);
                manage.beginObj.SetActive(false);
                manage.playObj.SetActive(false);
                GoogleAdsHandler.Instance.ShowIntersAds();
            }
        }
    }

    public int Score
    {
        get
        {
            return score;
        }

        set
        {
            score = value;
            manage.lblScore.text = score.ToString();
        }
    }

    public bool isChoose;

    #region Install Button
    public List<string> lstURL;
    public List<Sprite> lstIcon;
    public ButtonGameHandler btnInstall;
    public ButtonGameHandler btnInstallEnd;
    private int rand;
    #endregion

    private void Start()
    {
        rand = Random.Range(0, lstURL.Count);
        btnInstall.Init(lstIcon[rand], lstURL[rand]);
        if(manage == null)
        {
            manage = GameObjectManager.Instance;
        }
        Constance.RequestBanner();
        // Integer Random.Range excludes the upper bound, so only a roll of 9 passes: about one
        // load in ten.
        if(Random.Range(0,10) > 8)
            GoogleAdsHandler.Instance.RequestIntersAds();

        // A missing key reads as 0, so the first run shows the choice buttons.
        var chosen = PlayerPrefs.GetInt(SHOWCHOOSE);
        foreach (var item in manage.lstButton)
        {
            item.gameObject.SetActive(chosen == 0);
        }
        if(chosen == 0)
        {
            isChoose = false;
        }
        else
        {
            isChoose = true;
            // Choice 2 hides lastCloud's parent, as in OnChooseClick.
            manage.lastCloud.transform.parent.gameObject.SetActive(PlayerPrefs.GetInt(SAVEINDEX) != 2);
        }
        Debug.Log(isChoose);
    }

    private string SAVEINDEX = "INDEX";
    private string SHOWCHOOSE = "SHOWCHOOSE";

    private void Update()
    {

    }

    public void OnChooseClick(int index)
    {
        Debug.Log("sddsd");
        // GameObjectManager.Awake reads this back to restore the same camera on later loads.
        PlayerPrefs.SetInt(SAVEINDEX, index);
        for (int i = 0; i < manage.lstCamera.Count; i++)
        {
            if(i == index)
            {
                manage.lstCamera[i].SetActive(true);
                manage.camera = manage.lstCamera[i];
            }
            else
            {
                manage.lstCamera[i].SetActive(false);
            }
        }
        isChoose = true;
        foreach (var item in manage.lstButton)
        {
            // Disabling the Button stops repeat clicks during the half-second fade.
            item.gameObject.GetComponent<Button>().enabled = false;
            item.CrossFadeAlpha(0f, 0.5f, true);
            if (item.transform.childCount > 0)
            {
                item.transform.GetChild(0).GetComponent<Image>().CrossFadeAlpha(0f, 0.5f, true);
            }
        }

        if (index == 2)
        {
            manage.lastCloud.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            manage.lastCloud.transform.parent.gameObject.SetActive(true);
        }

        PlayerPrefs.SetInt(SHOWCHOOSE, 1);
        // The delay matches the 0.5 s fade, so the buttons deactivate once they are transparent.
        Invoke("DisableAllButton", 0.5f);
    }

    private void DisableAllButton()
    {
        foreach (var item in manage.lstButton)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void OnBackClick()
    {
        // Clearing the flag makes Start show the choice buttons again after scene 0 reloads.
        PlayerPrefs.SetInt(SHOWCHOOSE, 0);
        SceneManager.LoadScene(0);
    }
}
