using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Entry scene. Each workout button stores its mode in the PlayerPrefs key "mode" before moving on.
/// </summary>
public class MainMenu : MonoBehaviour {

    public Text btnCountUp, btnCountDown, btnStopwatch, btnCustomIntervals;

    SmartLocalization.LanguageManager languageManager;

    // Use this for initialization
    void Start () {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        languageManager = SmartLocalization.LanguageManager.Instance;
        if (Application.systemLanguage == SystemLanguage.French)
        {
            languageManager.ChangeLanguage("fr"); 
        }
        else
        {
            languageManager.ChangeLanguage("en");
        }
        translate();
	}

    void translate()
    {
        btnCountDown.text = languageManager.GetTextValue("Count down timer");
        btnCountUp.text = languageManager.GetTextValue("Count up timer");
        btnStopwatch.text = languageManager.GetTextValue("Stopwatch");
        btnCustomIntervals.text = languageManager.GetTextValue("Custom Intervals");
    }
	
	// Update is called once per frame
	void Update () {
        // Escape on the main menu quits the app.
        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
    }
    
    // Load the time select scene (count up) and store the string into a key to remember the mode
    public void btnCountUpTimer_OnClick()
    {
        // The "mode" value must equal a scene name, because Pre-start loads the scene named by it.
        // Count-up and count-down go through Timeset first to get a time cap.
        PlayerPrefs.SetString("mode", "Countup");
        PlayerPrefs.Save();
        SceneManager.LoadScene("Timeset");
    }

    // Load the time select scene (count down) and store the string into a key to remember the mode
    public void btnCountDownTimer_OnClick()
    {
        PlayerPrefs.SetString("mode", "Countdown");
        PlayerPrefs.Save();
        SceneManager.LoadScene("Timeset");
    }

    // Call the scene for the stopwatch and store the string into a key to remember the mode
    public void btnStopwatch_OnClick()
    {
        // Stopwatch and Tabata need no setup, so they go straight to the ten-second countdown.
        PlayerPrefs.SetString("mode", "Stopwatch");
        PlayerPrefs.Save();
        SceneManager.LoadScene("Pre-start");
    }

    // Call the scene for the Tabata and store the string into a key to remember the mode
    public void btnTabata_OnClick()
    {
        PlayerPrefs.SetString("mode", "Tabata");
        PlayerPrefs.Save();
        SceneManager.LoadScene("Pre-start");
    }

    // Call the scene for the EMOM and store the string into a key to remember the mode
    public void btnEMOM_OnClick()
    {
        PlayerPrefs.SetString("mode", "EMOM");
        PlayerPrefs.Save();
        SceneManager.LoadScene("EMOMset");
    }
    
    // Call the custom time mode
    public void btnCustomList_OnClick()
    {
        // Custom intervals do not write "mode" here.
        SceneManager.LoadScene("CustomIntervalList");
    }
}
