/*
 * Decides on load whether the daily gift can be taken, from the whole days since
 * GameSaves.DailyChestTakeTime; otherwise it shows a countdown to 24 hours after that time.
 * Claiming pays coins or diamonds from the CSV row at DailyPrizeProgress, moves that index on,
 * saves, and restarts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyBonusController : MonoBehaviour
{
    //Fields
    public Text m_TimeText;

    public GameObject m_Timer;

    public GameObject m_GiftsPanel;

    private DateTime m_Time;

    public TextAsset DailyBonusCSV;

    private void Awake()
    {

        CheckForBonus(DateTime.Now);
    }

    void CheckForBonus(DateTime currentTime)
    {
        m_Time = currentTime;
        TimeSpan remain = currentTime.Subtract(GameSaves.DailyChestTakeTime);
        Debug.Log(remain);
        Debug.Log(currentTime);
        Debug.Log(GameSaves.DailyChestTakeTime);

        // remain.Days counts whole days, so 30 hours gives 1 and the gift shows. Two or more days
        // reset the progress to the first gift. Less than a day, or a negative span, starts the
        // timer.
        if (remain.Days == 1)
        {
            ShowBonus();
            GameSaves.DailyChestTakeTime = currentTime;
        }
        else if (remain.Days >= 2)
        {
            GameSaves.DailyPrizeProgress = 0;
            GameSaves.DailyChestTakeTime = currentTime;
            ShowBonus();
        }
        else
        {
            m_Timer.SetActive(true);
            InvokeRepeating("CheckTime", 0, 1.0f);
        }
    }

    void GetTime()
    {
        CheckForBonus(DateTime.Now);
    }

    void CheckTime()
    {
        // m_Time steps forward one second per call instead of reading the clock again; only
        // GetTime reads the real time.
        DateTime Current = m_Time;
        DateTime target = GameSaves.DailyChestTakeTime;
        Current = Current.AddSeconds(1);
        m_Time = Current;
        target = target.AddHours(24);
        string[] timerTime;
        TimeSpan remain = target.Subtract(Current);

        // The countdown ends once the one-second steps reach or pass the 24-hour target.
        if (remain.TotalSeconds <= 0)
        {
            GetTime();
            CancelInvoke("CheckTime");
        }

        // Splitting on '.' drops the fractional seconds, so 05:03:12.4 is shown as 05:03:12.
        timerTime = remain.ToString().Split('.');
        m_TimeText.text = timerTime[0];
    }

    void ShowBonus()
    {
        m_GiftsPanel.SetActive(true);
        m_GiftsPanel.transform.GetChild(2).gameObject.SetActive(true);
        var ShowDilyBonus = GameSaves.DailyPrizeProgress;
        // Progress goes back to 0 once it reaches the panel's child count. The first that-many
        // entries then get their third child turned on; at progress 3 that is entries 0, 1 and 2.
        if (ShowDilyBonus >= m_GiftsPanel.transform.childCount)
        {
            ShowDilyBonus = 0;
            GameSaves.DailyPrizeProgress = ShowDilyBonus;
        }
        for (int i = 0; i < ShowDilyBonus; i++)
        {
            m_GiftsPanel.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
        }
    }

    public void ClaimDailyBonus()
    {
        string[] CSV = CSVReader.DailyBonus(DailyBonusCSV.ToString());
        string[] daily = CSV[GameSaves.DailyPrizeProgress].Split(',');
        int Amount = int.Parse(daily[1]);
        // Column 0 picks the currency ("0" for coins, anything else for diamonds) and column 1
        // gives the amount, so a row "0,100" adds 100 coins.
        if (daily[0] == "0")
        {
            GameSaves.Coins += Amount;
        }
        else
        {
            GameSaves.Diamonds += Amount;
        }
        GameSaves.DailyPrizeProgress++;
        GameSaves.Save();
        m_Timer.SetActive(true);
        InvokeRepeating("CheckTime", 0, 1.0f);
        MainMenu_Controller.instance.MoneyManager();
    }
}
