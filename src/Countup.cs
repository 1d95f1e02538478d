/*
 * Counts up from zero until the "Timecap" seconds in PlayerPrefs, beeping at the start and when
 * the cap is reached. Elapsed time is the clock since Time_start plus pauseDuration, the total
 * banked before the last resume. The Start button toggles pause: pausing freezes the display, and
 * resuming banks the shown total and restarts the clock. Reset and Menu stay grey and inactive
 * while running, and at the cap Start is disabled as well.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Countup : MonoBehaviour
{

    public DateTime Time_start;
    private TimeSpan startDuration;
    /// <summary>
    /// Elapsed time accumulated before the latest resume; it is zero at scene start.
    /// </summary>
    private TimeSpan pauseDuration;
    private bool startTimer;
    public Text txtTime;
    public Image img_btnStart;
    public Image img_btnReset;
    public Image img_btnMenu;
    public Button btnStart;
    public Button btnReset;
    public Button btnMenu;
    public Sprite image_demarrer;
    public Sprite image_pause;
    public AudioClip bip_long;
    public AudioSource audiosource;

    // Use this for initialization
    void Start()
    {

        // disable sleep timeout
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        audiosource.PlayOneShot(bip_long);
        Time_start = System.DateTime.Now;
        startTimer = true;
        pauseDuration = TimeSpan.FromMilliseconds(0);

        // on grise les boutons réinit et menu
        switchMenu(false);
        switchReset(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape leaves only while the timer is stopped or paused, the same times when Menu is
        // enabled.
        if (Input.GetKey(KeyCode.Escape) && !startTimer)
        {
            SceneManager.LoadScene("MainMenu");
        }

        if (startTimer)
        {
            // E.g. 40 s counted, paused, then resumed: pauseDuration becomes 40 s and Time_start
            // is reset, so 5 s later the total reads 45 s.
            startDuration = System.DateTime.Now - Time_start;
            startDuration += pauseDuration;

            // Under one hour only minutes and seconds show; from one hour an unpadded hour is
            // prepended, e.g. 3725 s shows 1:02:05.
            if (startDuration.Hours <= 0)
            {
                txtTime.text = startDuration.Minutes.ToString().PadLeft(2, '0') + ":" + startDuration.Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                txtTime.text = startDuration.Hours + ":" + startDuration.Minutes.ToString().PadLeft(2, '0') + ":" + startDuration.Seconds.ToString().PadLeft(2, '0');
            }

            // check if we hit the cap
            if (Convert.ToInt32(Math.Floor(startDuration.TotalSeconds)) >= PlayerPrefs.GetInt("Timecap"))
            {
                // The cap is compared in whole seconds and read again from PlayerPrefs on every
                // frame, so with Timecap 0 the timer stops on its first frame.
                startTimer = false;
                audiosource.PlayOneShot(bip_long);
                switchReset(true);
                switchMenu(true);
                switchStart(false);
            }
        }
    }

    public void btnStart_OnClick()
    {
        if (startTimer == false)
        {
            switchReset(false);
            switchMenu(false);
            startTimer = true;
            img_btnStart.sprite = image_pause;

            // startDuration still holds the total from the last running frame, which becomes the
            // new base while the clock restarts from now.
            pauseDuration = startDuration;
            Time_start = System.DateTime.Now;

        }
        else
        {
            startTimer = false;
            img_btnStart.sprite = image_demarrer;
            switchReset(true);
            switchMenu(true);

        }
    }

    /// <summary>
    /// Reset goes back through the Pre-start scene, which reads "mode" to decide which timer
    /// to relaunch.
    /// </summary>
    public void btnReset_OnClick()
    {
        PlayerPrefs.SetString("mode", "Countup");
        PlayerPrefs.Save();
        SceneManager.LoadScene("Pre-start");
    }

    public void btnMenu_OnClick()
    {
        SceneManager.LoadScene("MainMenu");
    }

    private void switchReset(bool active)
    {
        if (active)
        {
            btnReset.interactable = true;
            img_btnReset.color = Color.white;
        }
        else
        {
            btnReset.interactable = false;
            img_btnReset.color = Color.gray;
        }
    }

    private void switchMenu(bool active)
    {
        if (active)
        {
            btnMenu.interactable = true;
            img_btnMenu.color = Color.white;
        }
        else
        {
            btnMenu.interactable = false;
            img_btnMenu.color = Color.gray;
        }
    }

    private void switchStart(bool active)
    {
        if (active)
        {
            btnStart.interactable = true;
            img_btnStart.color = Color.white;
        }
        else
        {
            btnStart.interactable = false;
            img_btnStart.color = Color.gray;
        }
    }
}
