/*
 * Reads a time cap in hours, minutes and seconds and stores its total in seconds under the
 * "Timecap" preference. It then moves to the pre-start countdown, leaving the mode chosen before
 * this scene as it is.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimeSet : MonoBehaviour {

    public InputField inpHours, inpMinutes, inpSeconds;

    SmartLocalization.LanguageManager languageManager;
    public Text hours, minutes, seconds, timecap;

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

    /// <summary>
    /// Sets the four labels from localization keys in the language picked in Start.
    /// </summary>
    void translate()
    {
        hours.text = languageManager.GetTextValue("Hours");
        seconds.text = languageManager.GetTextValue("Seconds");
        minutes.text = languageManager.GetTextValue("Minutes");
        timecap.text = languageManager.GetTextValue("SetTimeCap");
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKey(KeyCode.Escape))
            SceneManager.LoadScene("MainMenu");
    }

    // Go back to the main menu
    public void btnMenu_OnClick()
    {
        SceneManager.LoadScene("MainMenu");
    }

    // Save the timecap in a key and go to the pre-start scene
    public void btnStart_OnClick()
    {
        // An empty field counts as zero. Text that is not a number makes Convert.ToInt32 throw, so
        // nothing is stored.
        int hours = (inpHours.text.Length <= 0 ? 0 : Convert.ToInt32(inpHours.text));
        int minutes = (inpMinutes.text.Length <= 0 ? 0 : Convert.ToInt32(inpMinutes.text));
        int seconds = (inpSeconds.text.Length <= 0 ? 0 : Convert.ToInt32(inpSeconds.text));
        // Total in seconds: 1 hour, 2 minutes and 3 seconds give 3600+120+3 = 3723.
        int time = 3600 * hours + 60 * minutes + seconds;
        // A zero total stores nothing and stays on this screen.
        if(time!=0)
        {
            PlayerPrefs.SetInt("Timecap", time); 
            PlayerPrefs.Save();
            SceneManager.LoadScene("Pre-start");
        }


    }
    
}
