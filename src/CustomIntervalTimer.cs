/*
 * Plays a saved routine read as JSON from PlayerPrefs: up to four intervals per round, each timed
 * in seconds, repeated for the stored number of rounds. Elapsed time within the current interval
 * is the clock since Time_start plus pauseDuration, and each frame shows it as mm:ss. When the
 * elapsed time passes the interval length, the timer beeps and moves to the next non-zero
 * interval, and after the fourth interval it starts a new round. After the last round it either
 * restarts at round 1, if repeatAtTheEnd is set, or stops and enables Reset and Menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CustomIntervalTimer : MonoBehaviour
{

    public DateTime Time_start;
    private TimeSpan startDuration;
    private TimeSpan pauseDuration;

    private bool startTimer;
    public Text txtTime;
    public Text txtRounds;
    public Image img_btnStart;
    public Image img_btnReset;
    public Image img_btnMenu;
    public Button btnStart;
    public Button btnReset;
    public Button btnMenu;
    public Sprite image_demarrer;
    public Sprite image_pause;
    public AudioClip bip_long;
    public AudioClip bip_court;
    public AudioSource audiosource;

    /// <summary>
    /// The stored round count, with zero or a negative value treated as one round.
    /// </summary>
    private int maxRounds;
    private int rounds;
    private CustomInterval interval;
    /// <summary>
    /// 1 to 4 while running; the skip loops can push it to 5, which getIntervalDuration maps back
    /// to interval1.
    /// </summary>
    private int currentInterval;


    // Use this for initialization
    void Start()
    {

        // disable sleep timeout
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        interval = JsonUtility.FromJson<CustomInterval>(PlayerPrefs.GetString("customInterval"));

        audiosource.PlayOneShot(bip_long);
        Time_start = System.DateTime.Now;
        startTimer = true;
        pauseDuration = TimeSpan.FromMilliseconds(0);

        // on grise les boutons réinit et menu
        switchMenu(false);
        switchReset(false);

        maxRounds = (interval.Rounds > 0 ? interval.Rounds : 1);
        rounds = 1;
        currentInterval = 1;
        // Zero-length intervals are skipped from the start; e.g. lengths 30, 0, 0, 10 run interval
        // 1 and then jump to interval 4.
        while(CurrentIntervalDuration == 0 && currentInterval <= 4)
        {
            currentInterval++;
        }
    }

    /// <summary>
    /// Returns the length in seconds of interval 1 to 4; any other index, such as the 5 reached
    /// past the last interval, falls back to interval1.
    /// </summary>
    private int getIntervalDuration(int i)
    {
        switch (i)
        {
            case 1:
                return interval.interval1;
            case 2:
                return interval.interval2;
            case 3:
                return interval.interval3;
            case 4:
                return interval.interval4;
            default:
                return interval.interval1;
        }
    }

    private int CurrentIntervalDuration
    {
        get { return getIntervalDuration(currentInterval); }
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
            startDuration = System.DateTime.Now - Time_start;
            startDuration += pauseDuration;

            // An interval ends once the whole elapsed seconds exceed its length, e.g. a 30-second
            // interval switches when 31 s have passed. On that frame the time text is not
            // refreshed.
            if (Convert.ToInt32(Math.Floor(startDuration.TotalSeconds)) > CurrentIntervalDuration)
            {
                currentInterval++;
                while(CurrentIntervalDuration == 0 && currentInterval <= 4)
                {
                    currentInterval++;
                }
                // Past interval 4, the next round begins at its first non-empty interval.
                if(currentInterval > 4)
                {
                    rounds++;
                    currentInterval = 1;
                    while(CurrentIntervalDuration == 0 && currentInterval <= 4)
                    {
                        currentInterval++;
                    }
                }

                // Each interval is timed from zero, so the clock and the banked pause time are
                // both reset at every switch.
                Time_start = System.DateTime.Now;
                pauseDuration = TimeSpan.FromMilliseconds(0);

                audiosource.PlayOneShot(bip_long);

                // rounds only grows when the sequence wraps past interval 4, so exceeding
                // maxRounds means the final round has just finished.
                if (rounds > maxRounds)
                {
                    if(interval.repeatAtTheEnd == true)
                    {
                        // In repeat mode the routine loops back to round 1 without end, and the
                        // round display resets to "01".
                        rounds = 1;
                        txtRounds.text = rounds.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        startTimer = false;
                        audiosource.PlayOneShot(bip_long);
                        switchReset(true);
                        switchMenu(true);
                        switchStart(false);
                        return;

                    }
                }
                else
                {
                    txtRounds.text = rounds.ToString().PadLeft(2, '0');
                }


            }
            else
            {
                // Only minutes and seconds of the current interval are shown.
                txtTime.text = startDuration.Minutes.ToString().PadLeft(2, '0') + ":" + startDuration.Seconds.ToString().PadLeft(2, '0');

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

            // Resuming banks the elapsed time of the current interval as the new base and restarts
            // the clock, as in Countup.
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

    public void btnReset_OnClick()
    {

        SceneManager.LoadScene("CustomIntervalList");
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
