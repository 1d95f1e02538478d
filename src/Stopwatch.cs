/*
 * Runs a count-up stopwatch that starts with a long beep as soon as the scene loads. Each frame
 * the shown time is the time since Time_start plus pauseDuration. Pausing only stops the updates;
 * resuming stores the frozen time in pauseDuration and restarts Time_start. Reset and menu work
 * only while paused, and reset saves the "Stopwatch" mode and goes back through the pre-start
 * countdown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stopwatch : MonoBehaviour
{
    public DateTime Time_start;
    TimeSpan startDuration;
    TimeSpan pauseDuration;
    bool startTimer;
    public Text txtTime;
    public Image img_btnStart, img_btnReset, img_btnMenu;
    public Button btnStart, btnReset, btnMenu;
    public Sprite image_demarrer, image_pause;
    public AudioClip bip_long;
    public AudioSource audiosource;

    
    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        audiosource.PlayOneShot(bip_long);
        this.Time_start = DateTime.Now;
        this.startTimer = true;
        // Starts with no carried time, so the display begins at 00:00:00.
        this.pauseDuration = TimeSpan.FromMilliseconds(0);
        this.switchMenu(false);
        this.switchReset(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape) && !startTimer)
            SceneManager.LoadScene("MainMenu");
        if(startTimer)
        {
            startDuration = DateTime.Now - Time_start;
            startDuration = startDuration + pauseDuration;
            // Hours is only the hour part of the elapsed time. Below one hour the display shows
            // hundredths; from one hour on it drops them and shows hours instead.
            if(startDuration.Hours<=0)
            {
                // Milliseconds are padded to three digits and cut to the first two, giving
                // hundredths: 7 ms becomes 007 then 00, and 345 ms becomes 34. So 2 minutes 5.345
                // seconds shows 02:05:34.
                txtTime.text = (startDuration.Minutes).ToString().PadLeft(2, '0') + ":" + (startDuration.Seconds).ToString().PadLeft(2, '0') + ":" + (startDuration.Milliseconds).ToString().PadLeft(3, '0').Remove(2);
            }
            else
            {
                // Hours are not padded, so 1 hour 2 minutes 3 seconds shows 1:02:03.
                txtTime.text = (startDuration.Hours).ToString() + ":" + (startDuration.Minutes).ToString().PadLeft(2, '0') + ":" + (startDuration.Seconds).ToString().PadLeft(2, '0');
            }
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
            // startDuration still holds the time frozen at the pause, because Update stopped
            // rewriting it.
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
        // Setting the mode again makes the pre-start scene load this stopwatch when its countdown
        // ends.
        PlayerPrefs.SetString("mode", "Stopwatch");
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
