/*
 * Shows the game-over panel: it slides in, then compares the final score with the stored best and
 * saves any new record.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OverHandler : MonoBehaviour {

    public Text lblScore;
    public Text lblBest;
    private GameLogicManager logic;
    private int bestScore;
    public Image imgIcon;
    public Image imgNew;
    public Sprite iconSilver;
    public Sprite iconGold;
    void Start()
    {
        if (logic == null)
        {
            logic = GameLogicManager.Instance;
        }
         // A missing key reads as 0, so any positive first score becomes a record.
         bestScore = PlayerPrefs.GetInt("BEST");
        lblBest.text = bestScore.ToString();
        lblScore.text = logic.Score.ToString();
        // When the half-second slide to local y 0 ends, CompleteMove is called by name.
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 0.5f, "isLocal", true, "onComplete", "CompleteMove"));
    }

    private void CompleteMove()
    {
        if (logic.Score > 0)
        {
            imgIcon.gameObject.SetActive(true);
        }
        // The comparison is strict: with a best of 12, a score of 12 keeps the old record, while
        // 15 stores 15 and shows the gold icon and new marker.
        if(bestScore < logic.Score)
        {
            bestScore = logic.Score;
            imgIcon.sprite = iconGold;
            imgNew.gameObject.SetActive(true);
            PlayerPrefs.SetInt("BEST", bestScore);
        }
    }

    public void OnPlayCLick()
    {
        SceneManager.LoadScene(0);
    }

    public void OnRateClick()
    {
        UniRate.Instance.RateIfNetworkAvailable();
    }

    void Update()
    {

    }
}
