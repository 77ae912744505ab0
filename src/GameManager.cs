/*
 * Runs one level of a crocodile hunting game: it reads saved preferences to pick the crocodile's
 * skin, the music volume and the level number, then turns on that level's objects and sets its
 * kill goal. Update keeps the on-screen counter current and checks that level's win condition, but
 * only on frames when Status_check is true, so whatever sets that flag decides when progress is
 * checked. Time stays frozen from Awake until a button handler sets timeScale back to 1. Button
 * handlers pause, resume, restart or leave the level, and SuccessMethod shows the win panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager :MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so if several copies exist the one whose Awake ran
    /// last is the one held here.
    /// </summary>
    public static GameManager instance;
    public GameObject crocodileModel;
    /// <summary>
    /// Indexed by level number minus one, so level 1 uses element 0. Child 0 of each entry is the
    /// crocodile's spawn point.
    /// </summary>
    public GameObject[] levels;
    public GameObject quadBike;
    public AudioSource bgmusic;
  
    public GameObject jetSki;
    public GameObject objectivePanel;
    public Text killText;
    public GameObject pausePanel;
    public GameObject successPanel;
    /// <summary>
    /// Indexed by the saved "Bike" preference, 0 to 5, so it needs at least six entries for every
    /// choice to work.
    /// </summary>
    public Material [] crocodileMaterials;
    [HideInInspector]
    public int target  ;
    [HideInInspector]
    public int bikes ;
    [HideInInspector]
    public int totalKills;


    private int CurrentLevel;
    public bool Status_check;
    /// <summary>
    /// Lets SuccessMethod show its ad only once per scene load, even if it is called again.
    /// </summary>
    int adCount = 0;

    private void Awake()
    {
        instance = this;
        // PlayerPrefs.GetFloat returns 0 for a key never saved, so the music is silent until a
        // "Sounds" value exists.
        bgmusic.volume = PlayerPrefs.GetFloat("Sounds");
        // Freezes time-scaled play from the first frame. Only SetActiveFalse and ResumeBtn in this
        // class set the scale back to 1.
        Time.timeScale = 0;
         // A missing "Bike" key reads as 0 and gives material 0. Values outside 0 to 5 match no
         // branch and keep the renderer's own material.
         if (PlayerPrefs.GetInt("Bike") == 0)
        {
            // Assumes the crocodile's first child has a SkinnedMeshRenderer. Setting .material
            // gives this renderer its own material instance.
            crocodileModel.transform.GetChild(0).transform.GetComponent<SkinnedMeshRenderer>().material =crocodileMaterials[0];
        }
           if (PlayerPrefs.GetInt("Bike") == 1)
        {
            crocodileModel.transform.GetChild(0).transform.GetComponent<SkinnedMeshRenderer>().material =crocodileMaterials[1];
        }
           if (PlayerPrefs.GetInt("Bike") == 2)
        {
            crocodileModel.transform.GetChild(0).transform.GetComponent<SkinnedMeshRenderer>().material =crocodileMaterials[2];
        }
           if (PlayerPrefs.GetInt("Bike") == 3)
        {
            crocodileModel.transform.GetChild(0).transform.GetComponent<SkinnedMeshRenderer>().material =crocodileMaterials[3];
        }
           if (PlayerPrefs.GetInt("Bike") == 4)
        {
            crocodileModel.transform.GetChild(0).transform.GetComponent<SkinnedMeshRenderer>().material =crocodileMaterials[4];
        }
           if (PlayerPrefs.GetInt("Bike") == 5)
        {
            crocodileModel.transform.GetChild(0).transform.GetComponent<SkinnedMeshRenderer>().material =crocodileMaterials[5];
        }

       
    }
    private void Start()
    {
        // A missing "level" key reads as 0. Values outside 1 to 10 match no case, so no level is
        // turned on and target and bikes stay 0.
        CurrentLevel = PlayerPrefs.GetInt("level");
       Status_check= false;
       switch (CurrentLevel)
       {
        case 1:
        Debug.Log("which level number" +CurrentLevel);
          target = 4;
         objectivePanel.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Kill 4 person.";
             // levels[CurrentLevel - 1]: for level 1 this is levels[0], and the crocodile is then
             // moved to its child 0.
             levels[CurrentLevel - 1].SetActive(true);
        crocodileModel.transform.position = levels[CurrentLevel - 1].transform.GetChild(0).transform.position;
        crocodileModel.transform.rotation = levels[CurrentLevel - 1].transform.GetChild(0).transform.rotation;
           break;
        case 2:
          target = 8;
        objectivePanel.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Kill 8 person.";
       
            levels[CurrentLevel - 1].SetActive(true);
        crocodileModel.transform.position = levels[CurrentLevel - 1].transform.GetChild(0).transform.position;
        crocodileModel.transform.rotation = levels[CurrentLevel - 1].transform.GetChild(0).transform.rotation;
           break;
        case 3:
           // target stays 0 here, so level 3 is won once quadBike is destroyed, with no people
           // needed.
           bikes = 1;
            quadBike.SetActive(true);
        objectivePanel.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Kill Jet Ski bike.";
            levels[CurrentLevel - 1].SetActive(true);
        crocodileModel.transform.position = levels[CurrentLevel - 1].transform.GetChild(0).transform.position;
        crocodileModel.transform.rotation = levels[CurrentLevel - 1].transform.GetChild(0).transform.rotation;
           break;
        case 4:
          bikes = 1;
          jetSki.SetActive(true);
         objectivePanel.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Kill jet ski.";
           levels[CurrentLevel - 1].SetActive(true);

        crocodileModel.transform.position = levels[CurrentLevel - 1].transform.GetChild(0).transform.position;
        crocodileModel.transform.rotation = levels[CurrentLevel - 1].transform.GetChild(0).transform.rotation;
           break;
        case 5:
             target = 10 ; 
             levels[CurrentLevel - 1].SetActive(true);
        crocodileModel.transform.position = levels[CurrentLevel - 1].transform.GetChild(0).transform.position;
        crocodileModel.transform.rotation = levels[CurrentLevel - 1].transform.GetChild(0).transform.rotation;

        objectivePanel.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Kill 10 person.";

           break;
        case 6:
             // The counter starts at bikes + target = 1 + 8 = 9 on this level.
             target = 8 ; 
             bikes = 1;
                         levels[CurrentLevel - 1].SetActive(true);
        crocodileModel.transform.position = levels[CurrentLevel - 1].transform.GetChild(0).transform.position;
        crocodileModel.transform.rotation = levels[CurrentLevel - 1].transform.GetChild(0).transform.rotation;
                         quadBike.SetActive(true);
        objectivePanel.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Kill jet ski and 8 person.";

           break;
        case 7:
             // No target is set, so the counter starts at 2 and the win needs only both vehicles
             // destroyed.
             bikes = 2;
             levels[CurrentLevel - 1].SetActive(true);
        crocodileModel.transform.position = levels[CurrentLevel - 1].transform.GetChild(0).transform.position;
        crocodileModel.transform.rotation = levels[CurrentLevel - 1].transform.GetChild(0).transform.rotation;
             quadBike.SetActive(true);
             jetSki.SetActive(true);

        objectivePanel.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Kill 2 jet ski.";
           break;
        case 8:
             target = 15 ; 
            levels[CurrentLevel - 1].SetActive(true);
        crocodileModel.transform.position = levels[CurrentLevel - 1].transform.GetChild(0).transform.position;
        crocodileModel.transform.rotation = levels[CurrentLevel - 1].transform.GetChild(0).transform.rotation;

        objectivePanel.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Kill 15 person.";

           break;
        case 9:
             target = 15 ; 
             bikes = 1;
             levels[CurrentLevel - 1].SetActive(true);
        crocodileModel.transform.position = levels[CurrentLevel - 1].transform.GetChild(0).transform.position;
        crocodileModel.transform.rotation = levels[CurrentLevel - 1].transform.GetChild(0).transform.rotation;
             jetSki.SetActive(true);
        objectivePanel.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Kill jet ski and 15 person.";

           break;
        case 10:
             // Starts the counter at 2 + 20 = 22, and the win needs both vehicles and all people.
             target = 20 ; 
             bikes = 2;
             levels[CurrentLevel - 1].SetActive(true);
        crocodileModel.transform.position = levels[CurrentLevel - 1].transform.GetChild(0).transform.position;
        crocodileModel.transform.rotation = levels[CurrentLevel - 1].transform.GetChild(0).transform.rotation;
        quadBike.SetActive(true);
        jetSki.SetActive(true);

        objectivePanel.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Kill jet ski and 20 person.";

           break;
       }        
    }
    void Update()
    {
         
        // Runs only on frames when the flag is true, and clears it at the end, so each time it is
        // set true the counter and win check run once.
        if (Status_check)
        {
            // Clamped before the win tests, so kills that push target below zero in one frame
            // still win on this pass.
            if (target<= 0)
            {
                target = 0;
            }
            switch (CurrentLevel)
            {
                case 1:
                    // The counter shows people and vehicles left together. Level 1 starts at 0 + 4
                    // = 4.
                    killText.text = (bikes + target).ToString();
                    Debug.Log("1 Level" + killText);
                    if (target == 0)
                    {
                        // Adds 200 to the saved coin total before the win panel opens.
                        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                        SuccessMethod();
                        Debug.Log("Exicution");
                    }
                    break;
                case 2:
                    killText.text = (bikes + target).ToString();

                    if (target == 0)
                    {
                        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                        SuccessMethod();
                    }
                    break;
                case 3:
                    killText.text = (bikes + target).ToString();
                    // Unity's == on a destroyed object returns true against null, so this passes
                    // once the quad bike object has been destroyed, not only when the field is
                    // empty.
                    if (quadBike == null)
                    {
                        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                        SuccessMethod();
                    }
                    break;

                case 4:
                    killText.text = (bikes + target).ToString();
                    if (jetSki == null)
                    {
                         PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                        SuccessMethod();
                    }
                    break;
                case 5:
                    killText.text = (bikes + target).ToString();
                    
                    if (target == 0)
                    {
                        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                        SuccessMethod();
                    }
                    break;
                case 6:
                    killText.text = (bikes + target).ToString();
                    
                    // Both parts must hold on the same pass. If the people are done first, the win
                    // comes on a later pass after the bike is destroyed.
                    if (quadBike == null && target == 0)
                    {
                          PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                        SuccessMethod();
                    }
                    break;
                case 7:
                    killText.text = (bikes + target).ToString();
                   
                    if (quadBike == null && jetSki == null )
                    {
                         PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                        SuccessMethod();
                    }
                    break;
                case 8:
                    killText.text = (bikes + target).ToString();
                    
                    if (target == 0)
                    {
                         PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                        SuccessMethod();
                    }
                    break;
                case 9:
                    killText.text = (bikes + target).ToString();
                    
                    if (target == 0 && jetSki == null)
                    {
                          PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                        SuccessMethod();
                    }
                    break;
                case 10:
                    killText.text = (bikes + target).ToString();
                    
                    // The hardest check: both vehicles destroyed and target clamped to 0.
                    if (quadBike == null && jetSki == null && target == 0)
                    {
                          PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                        SuccessMethod();
                    }
                    break;
            }
            Status_check = false;
        }
    
    }

    //on click single method
    public void SetActiveTrue(GameObject go)
    {
        go.SetActive(true);
    }

    //on click single method
    public void SetActiveFalse(GameObject go)
    {
        // Hiding any panel through this handler also unfreezes time, which is how play can start
        // after Awake set the scale to 0.
        Time.timeScale = 1;
        go.SetActive(false);
    }

    //on click single method
    public void PauseBtn()
    {
        // Stops time-scaled motion and physics. Update still runs, so kill checks can still happen
        // while paused.
        Time.timeScale = 0;
           pausePanel.SetActive(true);
        AdLoadWarning.Instance.CallAdWarning(AdsMainManagerController.AdType.SELECTION);

    }

    //on click single method
    public void ResumeBtn()
    {
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        // Hides the large banner that may have appeared during the pause.
        AdCallingHelper.AdCallingHelper_ins.HideBigBanner();
    }

    public void SuccessMethod()
    {
        successPanel.SetActive(true);
        // Freezes play behind the win panel. Calling this again shows the panel again but skips
        // the ad because adCount is no longer 0.
        Time.timeScale = 0;
        if (adCount == 0)
        {
            adCount++;
            AdLoadWarning.Instance.CallAdWarning(AdsMainManagerController.AdType.GP);
        }
    }

    public void MainMenu()
    {
        // LoadScene switches scenes at the end of the frame, so the banner call below still runs
        // in this scene.
        SceneManager.LoadScene("MainMenu");
        AdCallingHelper.AdCallingHelper_ins.HideBigBanner();
    }

    //on Restart
    public void Restart()
    {
        // Reloads the scene by its build index, which runs Awake and Start again and resets
        // adCount and every level value.
        Application.LoadLevel (Application.loadedLevel );
        AdCallingHelper.AdCallingHelper_ins.HideBigBanner();

    }

    //on Next Level
    public void NextLevel()
    {
        // Saves the level plus one (for example 3 becomes 4), which Start reads the next time a
        // game scene loads.
        PlayerPrefs.SetInt("level", (PlayerPrefs.GetInt("level") + 1));
        SceneManager.LoadScene("LevelSelection");
        AdCallingHelper.AdCallingHelper_ins.HideBigBanner();

    }
}
