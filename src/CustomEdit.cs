/*
 * Edits one saved routine chosen in CustomIntervalList, whose position arrives as "intervalToEdit"
 * in PlayerPrefs. Start loads the XML collection, fills the rounds field, the repeat toggle and
 * four minute/second field pairs from the stored second counts, and localizes the labels. Saving
 * builds a new CustomInterval from the fields, writes it back at the same position and rewrites
 * the file. Delete hands the index and name to the ConfirmDelete scene instead of removing
 * anything here, and Escape and Menu return to the list without saving.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class CustomEdit : MonoBehaviour
{

    public InputField inpRounds;
    public Toggle togRepeat;
    public InputField inpM1;
    public InputField inpM2;
    public InputField inpM3;
    public InputField inpM4;
    public InputField inpS1;
    public InputField inpS2;
    public InputField inpS3;
    public InputField inpS4;
    public Text txtName;
    public Text inte, rnd, rep;
    public Text int1, int2, int3, int4;
    public Text chk;
    private LanguageManager languageManager;
    /// <summary>
    /// Position in customIntervalCollection, which matches the order of the list screen's dropdown.
    /// </summary>
    private int intervalToEdit;
    private CustomIntervalCollection customIntervalCollection;


    // Use this for initialization
    void Start()
    {

        // Begins with an empty collection, so a missing file leads to the redirect below instead
        // of to Load, which needs the file to exist.
        customIntervalCollection = new CustomIntervalCollection();
        if (System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "customIntervalList.xml")))
        {
            customIntervalCollection = CustomIntervalCollection.Load();
        }

        // An empty collection or a missing index leaves nothing to edit, so the scene returns to
        // the list and stops before indexing.
        if (customIntervalCollection.Count > 0 && PlayerPrefs.HasKey("intervalToEdit"))
        {
            intervalToEdit = PlayerPrefs.GetInt("intervalToEdit");
        }
        else
        {
            SceneManager.LoadScene("CustomIntervalList");
            return;
        }

        CustomInterval interval = customIntervalCollection[intervalToEdit];
        txtName.text = interval.Name;
        inpRounds.text = interval.Rounds.ToString();
        togRepeat.isOn = interval.RepeatAtTheEnd;


        // Stored durations are whole seconds; e.g. 125 splits into m1 = 2 and s1 = 5, shown as
        // "02" and "05".
        int m1 = (int)Math.Floor(interval.Interval1 / 60.0);
        int m2 = (int)Math.Floor(interval.Interval2 / 60.0);
        int m3 = (int)Math.Floor(interval.Interval3 / 60.0);
        int m4 = (int)Math.Floor(interval.Interval4 / 60.0);
        int s1 = interval.Interval1 - 60 * m1;
        int s2 = interval.Interval2 - 60 * m2;
        int s3 = interval.Interval3 - 60 * m3;
        int s4 = interval.Interval4 - 60 * m4;


        inpM1.text = m1.ToString().PadLeft(2, '0');
        inpM2.text = m2.ToString().PadLeft(2, '0');
        inpM3.text = m3.ToString().PadLeft(2, '0');
        inpM4.text = m4.ToString().PadLeft(2, '0');
        inpS1.text = s1.ToString().PadLeft(2, '0');
        inpS2.text = s2.ToString().PadLeft(2, '0');
        inpS3.text = s3.ToString().PadLeft(2, '0');
        inpS4.text = s4.ToString().PadLeft(2, '0');

        // use the system sleep timeout
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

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
        chk.text = languageManager.GetTextValue("Check to repeat indefinitely");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("CustomIntervalList");
        }
    }

    public void btnSave_OnClick()
    {
        CustomInterval interval = new CustomInterval();
        // txtName is a Text, not an input field, so the saved name is the one loaded in Start.
        interval.Name = txtName.text;
        // An empty rounds field defaults to 1 and empty minute or second fields default to 0.
        // Math.Abs makes a typed negative positive, and text that is not a number makes
        // Convert.ToInt32 throw.
        interval.Rounds = inpRounds.text.Length > 0 ? Math.Abs(Convert.ToInt32(inpRounds.text)) : 1;
        interval.RepeatAtTheEnd = togRepeat.isOn;

        int m1 = inpM1.text.Length > 0 ? Math.Abs(Convert.ToInt32(inpM1.text)) : 0;
        int m2 = inpM2.text.Length > 0 ? Math.Abs(Convert.ToInt32(inpM2.text)) : 0;
        int m3 = inpM3.text.Length > 0 ? Math.Abs(Convert.ToInt32(inpM3.text)) : 0;
        int m4 = inpM4.text.Length > 0 ? Math.Abs(Convert.ToInt32(inpM4.text)) : 0;
        int s1 = inpS1.text.Length > 0 ? Math.Abs(Convert.ToInt32(inpS1.text)) : 0;
        int s2 = inpS2.text.Length > 0 ? Math.Abs(Convert.ToInt32(inpS2.text)) : 0;
        int s3 = inpS3.text.Length > 0 ? Math.Abs(Convert.ToInt32(inpS3.text)) : 0;
        int s4 = inpS4.text.Length > 0 ? Math.Abs(Convert.ToInt32(inpS4.text)) : 0;

        // Seconds above 59 are kept and folded in, e.g. 1 minute and 90 seconds store 150.
        interval.Interval1 = (60 * m1 + s1);
        interval.Interval2 = (60 * m2 + s2);
        interval.Interval3 = (60 * m3 + s3);
        interval.Interval4 = (60 * m4 + s4);

        // Replacing in place keeps the routine at its index, so the list order and the dropdown
        // positions stay the same.
        customIntervalCollection[intervalToEdit] = interval;
        customIntervalCollection.Save();

        SceneManager.LoadScene("CustomIntervalList");
    }

    public void btnDelete_OnClick()
    {
        // ConfirmDelete reads both keys; the name is stored so the prompt can show it without
        // loading the collection first.
        PlayerPrefs.SetInt("intervalToDelete", intervalToEdit);
        PlayerPrefs.SetString("intervalToDeleteName", customIntervalCollection[intervalToEdit].name);
        PlayerPrefs.Save();
        SceneManager.LoadScene("ConfirmDelete");
    }

    public void btnMenu_OnClick()
    {
        SceneManager.LoadScene("CustomIntervalList");
    }
}
