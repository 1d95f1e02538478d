/*
 * Builds a new custom interval from the form fields and appends it to the stored list. Start picks
 * French or English from the system language and fills the labels through the localization
 * manager. The save button turns the text into a CustomInterval and loads the existing collection
 * when customIntervalList.xml exists under the persistent data path. It then adds the entry, saves
 * and returns to the list scene; Escape or the menu button leave without saving.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CustomNew : MonoBehaviour {
    
    /// <summary>
    /// A name, a round count, and a minutes and seconds pair for each of the four intervals.
    /// </summary>
    public InputField inpName, inpRounds, inpM1, inpM2, inpM3, inpM4, inpS1, inpS2, inpS3, inpS4;
    public Toggle togRepeat;
    public Text inte,rnd,rep,int1,int2,int3,int4,chk;

    SmartLocalization.LanguageManager languageManager;

    // Use this for initialization
    void Start () {
        // Lets the device sleep as usual on this form, while the timer scenes set NeverSleep.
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
        inte.text = languageManager.GetTextValue("Nom");
        rnd.text = languageManager.GetTextValue("Rounds");
        rep.text = languageManager.GetTextValue("Repeat");
        int1.text = languageManager.GetTextValue("Interval") + " 1";
        int2.text = languageManager.GetTextValue("Interval") + " 2";
        int3.text = languageManager.GetTextValue("Interval") + " 3";
        int4.text = languageManager.GetTextValue("Interval") + " 4";
        chk.text = languageManager.GetTextValue("Check to repeat indefinitely");
    }



	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
            SceneManager.LoadScene("CustomIntervalList");
    }

    // Save and go back to the custom interval list
    public void btnSave_OnClick()
    {
        CustomInterval c = new CustomInterval();
        c.Name = inpName.text;
        // An empty field gives one round. Other text goes through Convert.ToInt32, which throws on
        // non-numeric text, so nothing is saved. A negative number is made positive, so "-3" gives
        // 3.
        c.Rounds = (inpRounds.text.Length <= 0 ? 1 : Math.Abs(Convert.ToInt32(inpRounds.text)));
        c.RepeatAtTheEnd = togRepeat.isOn;
        int m1 = (inpM1.text.Length <= 0 ? 0 : Math.Abs(Convert.ToInt32(inpM1.text)));
        int m2 = (inpM2.text.Length <= 0 ? 0 : Math.Abs(Convert.ToInt32(inpM2.text)));
        int m3 = (inpM3.text.Length <= 0 ? 0 : Math.Abs(Convert.ToInt32(inpM3.text)));
        int m4 = (inpM4.text.Length <= 0 ? 0 : Math.Abs(Convert.ToInt32(inpM4.text)));
        int s1 = (inpS1.text.Length <= 0 ? 0 : Math.Abs(Convert.ToInt32(inpS1.text)));
        int s2 = (inpS2.text.Length <= 0 ? 0 : Math.Abs(Convert.ToInt32(inpS2.text)));
        int s3 = (inpS3.text.Length <= 0 ? 0 : Math.Abs(Convert.ToInt32(inpS3.text)));
        int s4 = (inpS4.text.Length <= 0 ? 0 : Math.Abs(Convert.ToInt32(inpS4.text)));
        // Each interval is stored in seconds, and seconds are not limited to 59: 2 minutes and 75
        // seconds give 60*2+75 = 195.
        c.Interval1 = (60 * m1 + s1);
        c.Interval2 = (60 * m2 + s2);
        c.Interval3 = (60 * m3 + s3);
        c.Interval4 = (60 * m4 + s4);
        CustomIntervalCollection customIntervalCollection = new CustomIntervalCollection();
        // Without the file, the new entry goes into a fresh, empty collection, so the save holds
        // only this entry.
        if(File.Exists(Path.Combine(Application.persistentDataPath, "customIntervalList.xml")))
        {
            customIntervalCollection = CustomIntervalCollection.Load();
        }
        customIntervalCollection.Add(c);
        customIntervalCollection.Save();
        SceneManager.LoadScene("CustomIntervalList");
    }

    // Go back to the custom interval list
    public void btnMenu_OnClick()
    {
        SceneManager.LoadScene("CustomIntervalList");
    }
}
