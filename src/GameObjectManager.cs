/*
 * Holds the scene references that the other scripts share, restores the chosen camera, spawns the
 * first tube chain and pins the frame rate at 60. Awake runs before the scene's Start methods, so
 * camera is already set when GameLogicManager reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameObjectManager : SingletonMono<GameObjectManager>
{
    public GameObject landPref;

    public Transform landContain;

    public GameObject tubePref;

    public Transform tubeContain;

    public Transform lastTube;

    public GameObject beginObj;

    public GameObject playObj;

    public GameObject overObj;

    public GameObject overAnimation;

    public Text lblScore;

    public GameObject lastCloud;

    public GameObject camera;

    public List<GameObject> lstCamera;
    public List<Image> lstButton;

    private void Start()
    {
        SpawnTube();
    }

    private void Awake()
    {
        for (int i = 0; i < lstCamera.Count; i++)
        {
            // A missing key reads as 0, so the first camera is the default.
            if (PlayerPrefs.GetInt(SAVEINDEX) == i)
            {
                lstCamera[i].SetActive(true);
                camera = lstCamera[i];
            }
            else
            {
                lstCamera[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds 10 tubes one unit apart at local z 0 to -9 with heights between -0.2 and 0.7; the
    /// last one (z -9) becomes lastTube, which TubeHandler uses to re-queue tubes behind it.
    /// </summary>
    private void SpawnTube()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject obj = Instantiate(tubePref) as GameObject;
            obj.transform.SetParent(tubeContain);
            obj.transform.localPosition = new Vector3(0, Random.Range(-.2f, .7f), -1 * i);
            if (i == 9)
            {
                lastTube = obj.transform;
            }
        }
    }
    private string SAVEINDEX = "INDEX";
    private int frameRate = 60;

    private void Update()
    {
        // Written only when something else has changed the target.
        if(frameRate != Application.targetFrameRate)
        {
            Application.targetFrameRate = frameRate;
        }
    }
}
