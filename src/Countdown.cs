/*
 * Counts down from the "Timecap" seconds in PlayerPrefs, beeping at the start and at zero. Start
 * fixes an end time, and each frame Update subtracts the current clock from it and shows the
 * remainder. The Start button toggles pause, and on resume the end time is rebuilt from the
 * remaining duration. Reset and Menu are grey and inactive while running and become active on
 * pause or finish, and on finish Start is disabled. Reset stores "Countdown" as the mode and goes
 * to Pre-start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Countdown : MonoBehaviour
{

    public DateTime Time_start;
    public DateTime Time_end;
    /// <summary>
    /// Remaining time, recomputed on each running frame and kept unchanged while paused so that a
    /// resume can rebuild Time_end from it.
    /// </summary>
    private TimeSpan startDuration;
    /// <summary>
    /// True while counting; Update only recomputes while it is true, and Escape only leaves the
    /// scene while it is false.
    /// </summary>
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

        // calcul de l'heure de fin
        Time_end = DateTime.Now.Add(TimeSpan.FromSeconds(PlayerPrefs.GetInt("Timecap") + 1));

        audiosource.PlayOneShot(bip_long);
        Time_start = System.DateTime.Now;
        startTimer = true;

        // on grise les boutons réinit et menu
        switchMenu(false);
        switchReset(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape) && !startTimer)
        {
            SceneManager.LoadScene("MainMenu");
        }

        if (startTimer)
        {
            startDuration = Time_end - System.DateTime.Now;

            if (startDuration.Hours <= 0)
            {
                // Under one hour only minutes and seconds show. The end time sits one second past
                // the cap, so with Timecap 60 the first frame has about 60.99 s left and shows
                // 01:00 rather than 00:59.
                txtTime.text = startDuration.Minutes.ToString().PadLeft(2, '0') + ":" + startDuration.Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                // Longer remainders get an unpadded hour field in front, e.g. 3725 s left shows
                // 1:02:05.
                txtTime.text = startDuration.Hours + ":" + startDuration.Minutes.ToString().PadLeft(2, '0') + ":" + startDuration.Seconds.ToString().PadLeft(2, '0');
            }

            // check if we hit the cap
            if (Convert.ToInt32(Math.Floor(startDuration.TotalSeconds)) < 1)
            {
                // Reached once less than one whole second remains, which is when the display reads
                // 00:00; Start is disabled, so only Reset or Menu can follow.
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

            // Resuming adds the remaining time saved from the last running frame to the current
            // clock, so the time spent paused is not counted down.
            Time_end = DateTime.Now + startDuration;
            Time_end.Add(TimeSpan.FromSeconds(1));

        }
        else
        {
            startTimer = false;
            img_btnStart.sprite = image_demarrer;
            switchReset(true);
            switchMenu(true);

        }
    }

    public void btnReset_OnClick()
    {
        PlayerPrefs.SetString("mode", "Countdown");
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
