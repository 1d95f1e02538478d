/*
 * Asks the user to confirm removing one saved routine, whose index and name CustomEdit left in
 * PlayerPrefs under "intervalToDelete" and "intervalToDeleteName". On Yes it removes that index
 * from the collection loaded at Start, rewrites the XML file and returns to CustomIntervalList. No
 * and Escape return without changing anything.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

public class ConfirmDelete : MonoBehaviour
{
    private CustomIntervalCollection customIntervalCollection;
    public Text txtInterval;
    private LanguageManager languageManager;

    // Use this for initialization
    void Start()
    {

        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        // Without a pending index there is nothing to confirm, so the scene leaves at once and
        // never loads the collection.
        if (!PlayerPrefs.HasKey("intervalToDelete"))
        {
            SceneManager.LoadScene("CustomIntervalList");
            return;
        }

        customIntervalCollection = CustomIntervalCollection.Load();

        languageManager = LanguageManager.Instance;
        if (Application.systemLanguage == SystemLanguage.French)
        {
            languageManager.ChangeLanguage("fr");
        }
        else
        {
            languageManager.ChangeLanguage("en");
        }
        txtInterval.text = languageManager.GetTextValue("Delete") + " " + PlayerPrefs.GetString("intervalToDeleteName") + " ?";

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("CustomIntervalList");
        }
    }

    private void deleteCustomInterval()
    {
        if (!PlayerPrefs.HasKey("intervalToDelete"))
        {
            SceneManager.LoadScene("CustomIntervalList");
        }
        int i = PlayerPrefs.GetInt("intervalToDelete");
        // The index is a position in the saved list, the same position the dropdown in
        // CustomIntervalList used when the routine was opened for editing.
        customIntervalCollection.RemoveAt(i);
        customIntervalCollection.Save();
    }

    public void btnYes_OnClick()
    {
        deleteCustomInterval();
        SceneManager.LoadScene("CustomIntervalList");
    }

    public void btnNo_OnClick()
    {
        SceneManager.LoadScene("CustomIntervalList");
    }
}
