using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EMOMset : MonoBehaviour {

    public InputField inpRounds;

    SmartLocalization.LanguageManager languageManager;
    public Text rnd;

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
        rnd.text = languageManager.GetTextValue("Rounds");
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

    // Save the rounds and go to the pre-start scene
    public void btnStart_OnClick()
    {
        // An empty field gives 999 rounds, the same value as the infinity button. Zero or less
        // stores nothing and stays on this screen.
        int rounds = (inpRounds.text.Length <= 0 ? 999 : Convert.ToInt32(inpRounds.text));
        if (rounds > 0)
        {
            // EMOM reads this key. The main menu already set "mode" to "EMOM", so Pre-start opens
            // that scene.
            PlayerPrefs.SetInt("Rounds", rounds);
            PlayerPrefs.Save();
            SceneManager.LoadScene("Pre-start");
        }
    }

    // Inifinite EMOM
    public void btnInfinity_OnClick()
    {
        PlayerPrefs.SetInt("Rounds", 999);
        PlayerPrefs.Save();
        SceneManager.LoadScene("Pre-start");
    }
}
