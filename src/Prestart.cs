/*
 * Counts down ten seconds before a workout with a short beep on each of the last three, then loads
 * the scene named by the "mode" preference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class Prestart : MonoBehaviour {

    public DateTime Time_start;
    private DateTime lastBip;
    private TimeSpan startDuration, duration_bip;
    bool startTimer;
    public Text txtTime;

    public AudioClip bip_court, bip_long;
    public AudioSource audiosource;

    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        this.Time_start = DateTime.Now;
        this.startTimer = true;
        lastBip = DateTime.Now;
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKey(KeyCode.Escape))
            SceneManager.LoadScene("MainMenu");
        if(startTimer)
        {
            startDuration = DateTime.Now - Time_start;
            duration_bip = DateTime.Now - lastBip;
            // Seconds is only the seconds part of the elapsed time, so the display runs from 10
            // down to 1. At 7.x seconds elapsed the shown 3 triggers a beep. The one-second gap
            // since lastBip keeps it to one beep per shown number.
            if((10-startDuration.Seconds)<=3 && (10-startDuration.Seconds)>=1 && duration_bip.TotalSeconds>=1)
            {
                audiosource.PlayOneShot(bip_court);
                lastBip = DateTime.Now;
            }
            if (startDuration.Seconds >= 10)
            {
                this.startTimer = false;
                // Call the selected mode
                SceneManager.LoadScene(PlayerPrefs.GetString("mode"));
            }
            txtTime.text = (10 - startDuration.Seconds).ToString();
        }
    }
    
}
