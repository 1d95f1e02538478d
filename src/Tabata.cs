using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Eight rounds of 20 s work and 10 s rest, each counted down to Time_end. restTime tells which
/// phase is running.
/// </summary>
public class Tabata : MonoBehaviour
{
    public DateTime Time_start, Time_end;
    TimeSpan startDuration;
    bool startTimer;
    public Text txtTime;
    public Text txtRound;
    public Image img_btnStart, img_btnReset, img_btnMenu;
    public Button btnStart, btnReset, btnMenu;
    public Sprite image_demarrer, image_pause;
    public AudioClip bip_long;
    public AudioSource audiosource;
    int rounds;
    bool restTime;


    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Uses 21 s for a 20 s phase. The display truncates to whole seconds and the phase
        // switches once under 1 s is left, so the count starts at 20.
        this.Time_end = DateTime.Now.Add(TimeSpan.FromSeconds(21));
        audiosource.PlayOneShot(bip_long);
        this.Time_start = DateTime.Now;
        this.startTimer = true;
        this.switchMenu(false);
        this.switchReset(false);
        rounds = 1;
        restTime = false;
        txtRound.text = "01";
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape) && !startTimer)
            SceneManager.LoadScene("MainMenu");
        if (startTimer)
        {
            // Counts down to a fixed end time, so frame timing does not change the phase length.
            startDuration = Time_end - DateTime.Now;
            txtTime.text = (startDuration.Minutes).ToString().PadLeft(2, '0') + ":" + (startDuration.Seconds).ToString().PadLeft(2, '0');
            if((Convert.ToInt32(Math.Floor(startDuration.TotalSeconds))<1))
            {
                audiosource.PlayOneShot(bip_long);
                // Work is followed by rest, using 11 for a 10 s rest for the same reason as the
                // 21. A new round starts only after a rest.
                if (!restTime)
                {
                    restTime = true;
                    Time_end = DateTime.Now.Add(TimeSpan.FromSeconds(11));
                }
                else
                {
                    restTime = false;
                    Time_end = DateTime.Now.Add(TimeSpan.FromSeconds(21));
                    rounds++;
                }
                // The session ends after the eighth rest, when rounds reaches 9. The label keeps
                // showing "08".
                if(rounds>8)
                {
                    this.startTimer = false;
                    this.switchReset(true);
                    this.switchMenu(true);
                    this.switchStart(false);
                }
                else
                {
                    txtRound.text = rounds.ToString().PadLeft(2,'0');
                }
            }
        }
    }


    // Called when the start button is clicked
    public void btnStart_OnClick()
    {
        if (!startTimer)
        {
            this.switchReset(false);
            this.switchMenu(false);
            this.startTimer = true;
            img_btnStart.sprite = image_pause;
            // Resume: the phase ends at now plus the time left at the pause, which already holds
            // the extra second given at the phase's start.
            this.Time_end = DateTime.Now + startDuration;
        }
        else
        {
            this.startTimer = false;
            img_btnStart.sprite = image_demarrer;
            this.switchReset(true);
            this.switchMenu(true);

        }
    }

    // Call the time set up before start again
    public void btnReset_OnClick()
    {
        // Reset reruns the ten-second countdown before a new session.
        PlayerPrefs.SetString("mode", "Tabata");
        PlayerPrefs.Save();
        SceneManager.LoadScene("Pre-start");
    }

    // Go back to the main menu
    public void btnMenu_OnClick()
    {
        SceneManager.LoadScene("MainMenu");
    }

    // Change the state of the reset button when needed (Active or not)
    private void switchReset(bool active)
    {
        if (active)
        {
            this.btnReset.interactable = true;
            img_btnReset.color = Color.white;
        }
        else
        {
            this.btnReset.interactable = false;
            img_btnReset.color = Color.gray;
        }
    }

    // Change the state of the menu button when needed (Active or not)
    private void switchMenu(bool active)
    {
        if (active)
        {
            this.btnMenu.interactable = true;
            img_btnMenu.color = Color.white;
        }
        else
        {
            this.btnMenu.interactable = false;
            img_btnMenu.color = Color.gray;
        }
    }

    // Change the state of the start/stop button when needed (Active or not)
    private void switchStart(bool active)
    {
        if (active)
        {
            this.btnStart.interactable = true;
            img_btnStart.color = Color.white;
        }
        else
        {
            this.btnStart.interactable = false;
            img_btnStart.color = Color.gray;
        }
    }
}
