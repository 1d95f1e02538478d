/*
 * Shows the saved routines in a dropdown, along with the details of the selected one: rounds,
 * repeat flag, and each interval as minutes and seconds. The dropdown is filled in collection
 * order, so its value serves directly as the collection index, both for opening the editor through
 * "intervalToEdit" and for starting a routine. Starting serializes the selected routine to JSON in
 * PlayerPrefs under "customInterval", sets the mode to "CustomIntervalTimer" and loads Pre-start.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class CustomIntervalList : MonoBehaviour
{

    public CustomIntervalCollection customIntervalCollection;
    public Dropdown ddList;
    public Text txtRounds;
    public Text txtRepeat;
    public Text txtInterval1;
    public Text txtInterval2;
    public Text txtInterval3;
    public Text txtInterval4;
    public Image img_btnEdit;
    public Button btnEdit;
    public Text inte, rnd, rep;
    public Text int1, int2, int3, int4;
    private LanguageManager languageManager;


    // Use this for initialization
    void Start()
    {
        
        // The language is set before the list is loaded because filling the details in
        // ddList_OnValueChanged uses the translated Yes/No text.
        languageManager = LanguageManager.Instance;
        if (Application.systemLanguage == SystemLanguage.French)
        {
            languageManager.ChangeLanguage("fr");
        }
        else
        {
            languageManager.ChangeLanguage("en");
        }
        translate();

        // use the system sleep timeout
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        // With no saved file the list stays empty instead of calling Load, which needs the file.
        customIntervalCollection = new CustomIntervalCollection();
        if (File.Exists(Path.Combine(Application.persistentDataPath, "customIntervalList.xml")))
        {
            customIntervalCollection = CustomIntervalCollection.Load();
        }
        RefreshDropdownFromCollection();

        // Edit stays disabled for an empty list, since CustomEdit would have no index to open.
        if (ddList.options.Count > 0)
        {
            switchEdit(true);
        }
        else
        {
            switchEdit(false);
        }

    }


    private void translate()
    {
        inte.text = languageManager.GetTextValue("Nom");
        rnd.text = languageManager.GetTextValue("Rounds");
        rep.text = languageManager.GetTextValue("Repeat");
        int1.text = languageManager.GetTextValue("Interval") + " 1";
        int2.text = languageManager.GetTextValue("Interval") + " 2";
        int3.text = languageManager.GetTextValue("Interval") + " 3";
        int4.text = languageManager.GetTextValue("Interval") + " 4";
    }


    private void RefreshDropdownFromCollection()
    {
        ddList.ClearOptions();
        List<string> options = new List<string>();
        // Options follow collection order, which keeps the dropdown index equal to the collection
        // index.
        foreach (CustomInterval i in customIntervalCollection)
        {
            options.Add(i.Name);
        }
        ddList.AddOptions(options);

        if (ddList.options.Count > 0)
        {
            // The handler is called directly so that the detail labels are filled even when the
            // value was already 0 and no change event would fire.
            ddList.value = 0;
            ddList_OnValueChanged();
        }
    }

    private void switchEdit(bool active)
    {
        if (active)
        {
            btnEdit.interactable = true;
            img_btnEdit.color = Color.white;
        }
        else
        {
            btnEdit.interactable = false;
            img_btnEdit.color = Color.gray;
        }
    }

    public void btnEdit_OnClick()
    {
        PlayerPrefs.SetInt("intervalToEdit", ddList.value);
        PlayerPrefs.Save();
        SceneManager.LoadScene("CustomEdit");
    }

    public void ddList_OnValueChanged()
    {
        // Indexes the collection with the dropdown value, so it must only run when at least one
        // option exists.
        CustomInterval interval = customIntervalCollection[ddList.value];
        txtRounds.text = interval.Rounds.ToString();
        txtRepeat.text = (interval.RepeatAtTheEnd == false
            ? languageManager.GetTextValue("No")
            : languageManager.GetTextValue("Yes"));

        // E.g. 95 seconds gives m1 = 1 and s1 = 35, displayed as 01'35".
        int m1 = (int)Math.Floor(interval.Interval1 / 60.0);
        int m2 = (int)Math.Floor(interval.Interval2 / 60.0);
        int m3 = (int)Math.Floor(interval.Interval3 / 60.0);
        int m4 = (int)Math.Floor(interval.Interval4 / 60.0);
        int s1 = interval.Interval1 - 60 * m1;
        int s2 = interval.Interval2 - 60 * m2;
        int s3 = interval.Interval3 - 60 * m3;
        int s4 = interval.Interval4 - 60 * m4;
        txtInterval1.text = m1.ToString().PadLeft(2, '0') + "'" + s1.ToString().PadLeft(2, '0') + "\"";
        txtInterval2.text = m2.ToString().PadLeft(2, '0') + "'" + s2.ToString().PadLeft(2, '0') + "\"";
        txtInterval3.text = m3.ToString().PadLeft(2, '0') + "'" + s3.ToString().PadLeft(2, '0') + "\"";
        txtInterval4.text = m4.ToString().PadLeft(2, '0') + "'" + s4.ToString().PadLeft(2, '0') + "\"";
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    public void btnMenu_OnClick()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void btnNew_OnClick()
    {
        SceneManager.LoadScene("CustomNew");
    }

    public void btnStart_OnClick()
    {
        // With no routines there is nothing to start.
        if (ddList.options.Count == 0)
        {
            return;
        }
        // The dropdown value indexes the collection directly because both share the same order.
        CustomInterval interval = customIntervalCollection[ddList.value];
        // JsonUtility writes the public fields, so the timer reads the same lowercase field names
        // back.
        String jsonInterval = JsonUtility.ToJson(interval);

        PlayerPrefs.SetString("customInterval", jsonInterval);
        Debug.Log(jsonInterval);
        PlayerPrefs.SetString("mode", "CustomIntervalTimer");
        PlayerPrefs.Save();

        SceneManager.LoadScene("Pre-start");
    }
    
}
