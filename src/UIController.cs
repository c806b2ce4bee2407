/*
 * Runs the menu flow by keeping one of five panels active at a time, changing game status through
 * GameManager, and pausing by setting Time.timeScale. Button handlers pass shooting and zooming to
 * FPSInputController and show interstitial ads on several transitions. The sound setting lives in
 * the PlayerPrefs key isSound: OnSoundClick flips it, and CheckSoundNow copies it into
 * GameManager.hasSound and the label text. Awake fills the panel array, so all five panel fields
 * must be assigned before it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {


    public static UIController Instance;
	/// <summary>
	/// Fixed order: main menu, gameplay, pause, game over, help. Any null entry makes
	/// SetPanelActivate throw.
	/// </summary>
	GameObject[] Panels;
	/// <summary>
	/// Play turns these all on and ShowMainMenu turns them all off; every entry must be assigned.
	/// </summary>
	public GameObject[] GameElements;

    public GameObject mainMenuPanel;
    public GameObject gamePlayPanel;
	public GameObject pauseScreenPanel;
	public GameObject gameOverPanel;
    public GameObject helpPanel;
    public Text sound;
    public Text vibrate;

	// Use this for initialization
	void Awake ()
	{
        Instance = this;
		Panels = new GameObject[5];
        Panels[0] = mainMenuPanel;
        Panels[1] = gamePlayPanel;
        Panels[2] = pauseScreenPanel;
        Panels[3] = gameOverPanel;
        Panels[4] = helpPanel;

	}
    void Start()
    {
        

        CheckSoundNow();
        AdManager.Instance.ShowAdBanner();
       
    }

    void SetActivateGameElements(bool flag)
	{
		for(int i=0;i<GameElements.Length;i++)
		{
            GameElements[i].SetActive(flag);
		}

	}
	
	//-------------------------------------
	//-------Main Menu Fx.-----------
	//-------------------------------------

    public void Play()
    {
        GameManager.Instance.SetNewGameStatus(GameManager.GameStatus.GameStatus_PLAYING);
        SetPanelActivate(gamePlayPanel);
        SetActivateGameElements(true);
        
    }

    public void ShowMainMenu()
	{
		SetActivateGameElements(false);
		SetPanelActivate(mainMenuPanel);
	}


    public void Shoot()
    {
        FPSInputController.Instance.OnShoot();
    }

    public void Zoom()
    {
        FPSInputController.Instance.OnZoom();
        AdManager.Instance.ShowInterstitial();
       
    }

    public void Help()
    {
        AdManager.Instance.ShowInterstitial();
        SetPanelActivate(helpPanel);
    }

    public void OnQuitGame()
    {
        Application.Quit();
        AdManager.Instance.ShowInterstitial(); 
    }


    //-------------------------------------
    //-------In Game Menu Fx.-----------
    //-------------------------------------

    public void ShowPauseScreen()
    {
        AdManager.Instance.ShowInterstitial();
        SetPanelActivate(pauseScreenPanel);
        GameManager.Instance.SetNewGameStatus(GameManager.GameStatus.GameStatus_PAUSE);
		// A time scale of 0 halts time-scaled updates and physics steps while paused.
		// ShowResumeScreen sets it back to 1 before showing the gameplay panel.
		Time.timeScale = 0;   
    }

    public void ShowResumeScreen()
    {
        Time.timeScale = 1;
        SetPanelActivate(gamePlayPanel);
        GameManager.Instance.SetNewGameStatus(GameManager.GameStatus.GameStatus_PLAYING);
    }

    public void ShowGameOverScreen()
    {
        AdManager.Instance.ShowInterstitial();
        SetPanelActivate (gameOverPanel);
    }


    public void OnRestartGame()
    {
        // Reloads the current scene by index, recreating its objects.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void OnMoreApps()
    {       
        Application.OpenURL("https://play.google.com/store/apps/developer?id=CaldeRa");
    }
    //-------------------------------------
    //-------Settings Menu-----------
    //-------------------------------------
    public void Settings()
    {
        CheckSoundNow();
        

    }

    public void OnSoundClick()
    {

        // Flips the stored value (1 becomes 0, anything else becomes 1), then updates GameInfo and
        // the label. If the key is missing, it is only created as 1, so that click leaves sound on
        // and the label unchanged.
        if (PlayerPrefs.HasKey("isSound"))
        {
            if (PlayerPrefs.GetInt("isSound") == 1)
            {
                PlayerPrefs.SetInt("isSound", 0);
                GameInfo.SharedInstance().SetSound(false);
            }
            else {
                PlayerPrefs.SetInt("isSound", 1);

                GameInfo.SharedInstance().SetSound(true);

            }
            CheckSoundNow();
        }
        else
        {
            PlayerPrefs.SetInt("isSound", 1);
        }
    }

    


    /// <summary>
    /// Example: a stored 0 sets GameManager.hasSound to false and shows "Sound OFF", while a value
    /// other than 0 or 1 changes nothing. A missing key is written as 1 and GameInfo is set on, but
    /// the label and GameManager.hasSound are left as they were.
    /// </summary>
    public void CheckSoundNow()
    {
        if (PlayerPrefs.HasKey("isSound"))
        {
            int t = PlayerPrefs.GetInt("isSound");

            if (t == 1)
            {

                GameManager.hasSound = true;
                sound.text = "Sound ON";
            }
            else if (t == 0)
            {
                GameManager.hasSound = false;
                sound.text = "Sound OFF";
            }
        }
        else
        {

            PlayerPrefs.SetInt("isSound", 1);
            GameInfo.SharedInstance().SetSound(true);
        }
    }
   

    public void Back()
    {
        SetPanelActivate(mainMenuPanel);
    }

	
	
	/// <summary>
	/// Every panel is switched off first, so the new panel ends up the only one active.
	/// </summary>
	void SetPanelActivate(GameObject newPanel)
	{
		foreach(GameObject go in Panels)
		{
			go.SetActive(false);
		}
		
		newPanel.SetActive(true);
	}
}
