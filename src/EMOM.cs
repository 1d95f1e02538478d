/*
 * Runs an every-minute-on-the-minute timer: the clock counts up to one minute, then a long beep
 * marks the next round, until the count saved under the "Rounds" preference is passed. Update
 * recomputes the elapsed time each frame from Time_start plus pauseDuration. Pausing just clears
 * startTimer; resuming carries the frozen time into pauseDuration and restarts Time_start. Reset
 * and menu are enabled only while the clock is stopped, and start is disabled once all rounds are
 * done.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EMOM : MonoBehaviour
{
    public DateTime Time_start;
    TimeSpan startDuration;
    TimeSpan pauseDuration;
    bool startTimer;
    public Text txtTime;
    public Text txtRounds;
    public Image img_btnStart, img_btnReset, img_btnMenu;
    public Button btnStart, btnReset, btnMenu;
    public Sprite image_demarrer, image_pause;
    public AudioClip bip_long, bip_court;
    public AudioSource audiosource;
    /// <summary>
    /// maxRounds comes from PlayerPrefs; with no saved value GetInt returns 0, so the first frame
    /// already ends the workout.
    /// </summary>
    int maxRounds, rounds;
    
    
    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        audiosource.PlayOneShot(bip_long);
        this.Time_start = DateTime.Now;
        this.startTimer = true;
        this.pauseDuration = TimeSpan.FromMilliseconds(0);
        this.switchMenu(false);
        this.switchReset(false);
        maxRounds = PlayerPrefs.GetInt("Rounds");
        rounds = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape leaves only while stopped, just like the menu button, which is disabled during a
        // run.
        if (Input.GetKey(KeyCode.Escape) && !startTimer)
            SceneManager.LoadScene("MainMenu");
        if(startTimer)
        {
            startDuration = DateTime.Now - Time_start;
            startDuration = startDuration + pauseDuration;
            // Floored whole minutes reach 1 once the elapsed time, pause carry-over included, hits
            // 60 seconds. The round then advances, and both the clock and the carry-over restart
            // from zero.
            if((Convert.ToInt32(Math.Floor(startDuration.TotalMinutes))>=1))
            {
                rounds++;
                Time_start = DateTime.Now;
                pauseDuration = TimeSpan.FromMilliseconds(0);
                audiosource.PlayOneShot(bip_long);
            }
            // With 3 rounds set, the label shows 01, 02 and 03. After the third minute rounds
            // becomes 4, the timer stops with a long beep, and the label stays at 03 because it is
            // not rewritten.
            if(rounds>maxRounds)
            {
                this.startTimer = false;
                audiosource.PlayOneShot(bip_long);
                this.switchReset(true);
                this.switchMenu(true);
                this.switchStart(false);
            }
            else
            {
                txtRounds.text = rounds.ToString().PadLeft(2, '0');
            }
            txtTime.text = (startDuration.Minutes).ToString().PadLeft(2, '0') + ":" + (startDuration.Seconds).ToString().PadLeft(2, '0');
        }
    }


    // Called when the start button is clicked
    public void btnStart_OnClick()
    {
        if(!startTimer)
        {
            this.switchReset(false);
            this.switchMenu(false);
            this.startTimer = true;
            img_btnStart.sprite = image_pause;
            // Keeps the time shown at the pause so that Update adds it to the time since this
            // resume.
            this.pauseDuration = startDuration;
            this.Time_start = DateTime.Now;
            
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
        SceneManager.LoadScene("EMOMset");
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
