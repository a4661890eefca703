/*
 * Runs the level outcome: it counts down the time limit and shows the failure panel on time-out,
 * when allowed collisions run out, or when FailedBehaviour is called. LevelSuccess shows the
 * success panel instead. Each outcome slides in a SpringPanel, hides the controls, sets
 * Time.timeScale and audio volume to 0, and turns off the RadarSystem in scenes 3 and 5. It also
 * moves the shared game state out of InGame, which stops the countdown and the plane's input, and
 * LevelSuccess additionally advances and records the level.
 */
using UnityEngine;
using BusSimulator;

public class GameManager : MonoBehaviour
{

    public GameObject HandlerObj;
    public GameObject ControllerObj;
    private GameObject mainCameraObj;
    RingSign targetRingSign;
    UISlider timeSlider;
    public bool timeLimition;
    GameObject trafficSpawner;

    bool passangerOnBusStartFlag;
    bool animalFlag;

    bool healthState = true;
    public int collisionEnterNum;
    public UILabel timeLabel;
    public float levelLimitNum;
    bool levelFailedFlag;
    // Use this for initialization
    void Start()
    {

        // A limit of 0 marks a tutorial level: no timer is shown and Update never times out.
        if(levelLimitNum == 0)
        {
            GlobalScript.tutorialFlag = true;
            timeLabel.enabled = false;
        }
        else
        {
            GlobalScript.tutorialFlag = false;
            timeLabel.text = "--:--:--";
        }
        mainCameraObj = Camera.main.gameObject;
        GlobalScript.forwardButtonPressFlag = false;
        GlobalScript.brakeButtonPressFlag = false;
        // Entering InGame here is what lets Update count down and the plane read input.
        GlobalScript.gameState = GlobalScript.GameState.InGame;
    }

    /// <summary>
    /// Each call uses up one allowed collision, so a starting collisionEnterNum of 3 fails the
    /// level on the third call.
    /// </summary>
    public void OnCollisionReceive()
    {
        collisionEnterNum--;
        if (collisionEnterNum <= 0)
        {
            GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
            GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().enabled = true;
            GameObject.Find("UI Root/Camera/Panel").SetActive(false);
            GameObject.Find("TouchWheel").SetActive(false);
            healthState = false;
            // A time scale of 0 halts scaled time, so deltaTime-based movement and the countdown
            // stop.
            Time.timeScale = 0f;
            AudioListener.volume = 0;
            // Scene index 5 is expected to hold an Airplane and scene 3 a Truck, and their
            // RadarSystem is disabled.
            if (Application.loadedLevel == 5)
                GameObject.Find("Airplane").GetComponent<RadarSystem>().enabled = false;
            if (Application.loadedLevel == 3)
                GameObject.Find("Truck").GetComponent<RadarSystem>().enabled = false;

            GlobalScript.forwardButtonPressFlag = false;
            GlobalScript.brakeButtonPressFlag = false;

            GlobalScript.gameState = GlobalScript.GameState.Other;
        }
    }

    public void FailedBehaviour()
    {
        GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
        GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().enabled = true;
        GameObject.Find("UI Root/Camera/Panel").SetActive(false);
        if (Application.loadedLevel != 5)
            GameObject.Find("TouchWheel").SetActive(false);

        // Unlike the other paths, this one checks that an Airplane exists before disabling its
        // radar.
        if (Application.loadedLevel == 5 && GameObject.Find("Airplane") != null)
            GameObject.Find("Airplane").GetComponent<RadarSystem>().enabled = false;
        if (Application.loadedLevel == 3)
            GameObject.Find("Truck").GetComponent<RadarSystem>().enabled = false;
        healthState = false;
        Time.timeScale = 0f;
        AudioListener.volume = 0;

        GlobalScript.forwardButtonPressFlag = false;
        GlobalScript.brakeButtonPressFlag = false;

        GlobalScript.gameState = GlobalScript.GameState.Other;
    }

    public void LevelSuccess()
    {
        AudioListener.volume = 0;
        Time.timeScale = 0f;
        // Only a call made while InGame advances the level; the state is set to Other below, so
        // repeat calls just reshow the panel.
        if(GlobalScript.gameState == GlobalScript.GameState.InGame)
        {
            GlobalScript.currentLevel++;
            // E.g. if currentLevel goes from 2 to 3 while the saved maximum is 2, then 3 is saved.
            if(GlobalScript.GetMaxLevelNo() < GlobalScript.currentLevel)
            {
                GlobalScript.SetMaxLevelNo(GlobalScript.currentLevel);
            }
            if (Application.loadedLevel != 5)
                GameObject.Find("TouchWheel").SetActive(false);
            GlobalScript.gameState = GlobalScript.GameState.Other;
        }
        
        GameObject.Find("LevelSuccess").GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
        GameObject.Find("LevelSuccess").GetComponent<SpringPanel>().enabled = true;
        HandlerObj.SetActive(false);
        ControllerObj.SetActive(false);
        if(Application.loadedLevel == 5)
            GameObject.Find("Airplane").GetComponent<RadarSystem>().enabled = false;
        if (Application.loadedLevel == 3)
            GameObject.Find("Truck").GetComponent<RadarSystem>().enabled = false;

        GlobalScript.gameState = GlobalScript.GameState.Other;
    }
    // Update is called once per frame
    void Update()
    {
        if(GlobalScript.gameState == GlobalScript.GameState.InGame)
        {
            // Counts down in seconds of scaled time and shows the remainder as minutes, seconds
            // and hundredths.
            if(levelLimitNum >0)
            {
                levelLimitNum -= Time.deltaTime;
                timeLabel.text = GetTimeString(levelLimitNum);
            }
            else
            {
                if(GlobalScript.tutorialFlag == false)
                {
                    // levelFailedFlag makes the time-out run once.
                    if( !levelFailedFlag)
                    {
                        // Replaces the failure panel's text so it reads as a time-out.
                        GameObject.Find("UI Root/Camera/LevelFailed/Texture/ReferenceLabel").GetComponent<UILabel>().text = "Time Out!";
                        GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
                        GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().enabled = true;
                        GameObject.Find("UI Root/Camera/Panel").SetActive(false);
                        if (Application.loadedLevel != 5)
                            GameObject.Find("TouchWheel").SetActive(false);
                        healthState = false;
                        Time.timeScale = 0f;
                        AudioListener.volume = 0;

                        levelFailedFlag = true;
                        if (Application.loadedLevel == 5)
                            GameObject.Find("Airplane").GetComponent<RadarSystem>().enabled = false;
                        if (Application.loadedLevel == 3)
                            GameObject.Find("Truck").GetComponent<RadarSystem>().enabled = false;

                        GlobalScript.forwardButtonPressFlag = false;
                        GlobalScript.brakeButtonPressFlag = false;

                        GlobalScript.gameState = GlobalScript.GameState.Other;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Formats seconds as MM:SS:hh with hundredths in the last field, e.g. 65.5 gives 01:05:50.
    /// </summary>
    string GetTimeString(float sec)
    {
        // The cast binds before the division, so whole seconds are divided by 60 as integers.
        int iMin = (int)sec / 60;
        int iSec = (int)sec - (iMin * 60);
        int iHun = (int)((sec - (int)sec) * 100);

        string strHun = iHun.ToString();
        if (iHun < 10)
            strHun = "0" + iHun.ToString();
        string strSec = iSec.ToString();
        if (iSec < 10)
            strSec = "0" + iSec.ToString();
        string strMin = iMin.ToString();
        if (iMin < 10)
            strMin = "0" + iMin.ToString();

        return strMin + ":" + strSec + ":" + strHun;
    }
}
