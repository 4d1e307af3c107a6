/*
 * Shows a ranked leaderboard view with a countdown clock, a participant count, tier bars and a
 * queue of reward-news popups. SetupLeaderboard takes the board data and the seconds left, picks
 * the player's tier and lays out the bars. It also remembers which board type to request again
 * when the countdown runs out. Update counts the clock down every frame, but the text is only
 * redrawn once a minute by a coroutine. The shared Constants timers are overwritten by
 * SetupLeaderboard and then decremented here each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardViewHandler : MonoBehaviour
{
    [SerializeField] private Transform[] positionBars;
    [SerializeField] private TextMesh timer;
    [SerializeField] private TextMesh participants;
    [SerializeField] private string defaultSprite;
    [SerializeField] private string selectedSprite;
    [SerializeField] private tk2dSprite[] buttons;
    [SerializeField] private MainMenu mainMenu;
    [SerializeField] private ErrorScreenHandler errorScreen;
    [SerializeField] private GameObject[] rewardScreens;
    [SerializeField] private RewardPopupHandler rewardPopUp;

    /// <summary>
    /// Score threshold shown on each non-player bar, from the top tier down. SetupLeaderboard
    /// overwrites these values.
    /// </summary>
    long[] killValues = { 4000, 3000, 2000, 1000, 0 };

    private long userPoints = 9999;
    private double remaningSecs = 9999;
    private System.Action timerEnded = () => { };
    /// <summary>
    /// Lets timerEnded fire only once each time the countdown reaches zero, until a new positive
    /// time re-arms it.
    /// </summary>
    private bool waitingForTimerEnd = true;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(timerUpdate());
        // Until SetupLeaderboard picks another board type, an expired countdown reloads the daily
        // board.
        timerEnded = OnDailyPressed;
    }

    // Update is called once per frame
    void Update()
    {
        remaningSecs -= Time.deltaTime;
        Constants.DailyTimer -= Time.deltaTime;
        Constants.WeeklyTimer -= Time.deltaTime;
        Constants.MonthlyTimer -= Time.deltaTime;
        if (remaningSecs <= 0)
        {
            remaningSecs = 0;
            // Once the clock is pinned at zero this stays false, so the callback is not repeated
            // every frame. It is re-armed only after remaningSecs becomes positive again.
            if (waitingForTimerEnd)
            {
                waitingForTimerEnd = false;
                timerEnded();
            }
        }
        else
        {
            waitingForTimerEnd = true;
        }
    }

    IEnumerator timerUpdate()
    {

        while (true)
        {
            SetupClock();
            yield return new WaitForSeconds(60);
        }
    }

    private void SetupClock()
    {
        if (remaningSecs < 0)
            remaningSecs = 0;

        // For example, 90061 seconds gives "1 DAYS, 1 HOURS, 1 MINUTES REMAINING." Zero days or
        // hours are left out, minutes are always shown and seconds are dropped.
        System.TimeSpan timeSpan = System.TimeSpan.FromSeconds(remaningSecs);
        string val = string.Empty;
        if (timeSpan.Days > 0)
        {
            val += timeSpan.Days.ToString() + " DAYS, ";
        }

        if (timeSpan.Hours > 0)
        {
            val += timeSpan.Hours.ToString() + " HOURS, ";
        }

        val += timeSpan.Minutes.ToString() + " MINUTES";

        timer.text = val + " REMAINING.";
    }

    private void SetUpbars(int pos)
    {
        // The span between the first and last bars is split up. With a span of 10, offsetY is 1.75
        // and the player's bar gets a larger gap of 3.
        float heightOfBar = positionBars[0].localPosition.y - positionBars[positionBars.Length - 1].localPosition.y;
        float offsetY = (heightOfBar / 4) * 0.7f;
        float offsetSelf = heightOfBar * 0.3f;


        float moveOffset = offsetY;
        int i;

        // The inner bars are stacked back onto bar 0 first. Translate moves them relative to where
        // they are, so the later offsets always start from the same place. Bar 0 itself is never
        // changed.
        for (i = 1; i < positionBars.Length - 1; i++)
        {
            positionBars[i].Find("Self").gameObject.SetActive(false);
            positionBars[i].Find("Other").gameObject.SetActive(false);
            positionBars[i].transform.localPosition = positionBars[0].transform.localPosition;
        }

        positionBars[i].Find("Self").gameObject.SetActive(false);
        positionBars[i].Find("Other").gameObject.SetActive(false);


        for (i = 1; i < positionBars.Length - 1; i++)
        {
            if (i == pos)
            {
                // The gap above the player's bar grows to offsetSelf. With pos 2 and a span of 10,
                // bar 1 moves down 1.75 and bar 2 moves down 4.75.
                moveOffset += (offsetSelf - offsetY);
                var trans = positionBars[i].Find("Self");
                trans.gameObject.SetActive(true);
                trans.Find("KillVal").GetComponent<TextMesh>().text = userPoints.ToString("N0");
            }
            else
            {
                var trans = positionBars[i].Find("Other");
                trans.gameObject.SetActive(true);
                trans.Find("KillVal").GetComponent<TextMesh>().text = killValues[i - 1].ToString("N0");
            }

            positionBars[i].Translate(0, -moveOffset, 0);
            moveOffset += offsetY;
        }

        // After the loop, i is the index of the last bar, which keeps its position and is only
        // relabelled.
        if (i == pos)
        {
            var trans = positionBars[i].Find("Self");
            trans.gameObject.SetActive(true);
            trans.Find("KillVal").GetComponent<TextMesh>().text = userPoints.ToString("N0");
        }
        else
        {
            var trans = positionBars[i].Find("Other");
            trans.gameObject.SetActive(true);
            trans.Find("KillVal").GetComponent<TextMesh>().text = killValues[i - 1].ToString("N0");
        }




    }

    public void SetupLeaderboard(LeaderBoard board, double secs, List<LeaderboarRewardBO> rewards, int type, List<LeaderBoardNewsBo> news)
    {
        Constants.DailyTimer = (float)board.dailyRemainingSeconds;
        Constants.WeeklyTimer = (float)board.WeeklyRemainingSeconds;
        Constants.MonthlyTimer = (float)board.MonthlyRemainingSeconds;

        userPoints = board.count;
        remaningSecs = secs;
        SetupClock();
        participants.text = board.TotalUserCount.ToString("N0") + " PARTICIPANTS";
        killValues[0] = board.Top1Percent;
        killValues[1] = board.Top5Percent;
        killValues[2] = board.Top20Percent;
        killValues[3] = board.Top50Percent;
        killValues[4] = 0;
        int pos = 0;
        // The first threshold the points reach decides the tier. With thresholds 4000 and 3000,
        // 3500 points gives pos 2. Points below every threshold give 5.
        if (userPoints >= board.Top1Percent)
            pos = 1;
        else if (userPoints >= board.Top5Percent)
            pos = 2;
        else if (userPoints >= board.Top20Percent)
            pos = 3;
        else if (userPoints >= board.Top50Percent)
            pos = 4;
        else
            pos = 5;
        SetUpbars(pos);

        SetupRewards(rewards, type);
        if (type == 3)
            timerEnded = OnMonthlyPressed;
        else if (type == 2)
            timerEnded = OnWeeklyPressed;
        else
            timerEnded = OnDailyPressed;

        if (news.Count > 0)
        {
            ShowRewardNews(news);
        }

    }

    void ShowRewardNews(List<LeaderBoardNewsBo> news)
    {
        if (news.Count > 0)
        {
            LeaderBoardNewsBo notice = news[0];
            news.RemoveAt(0);
            // This removes items from the caller's list. The callback given to the popup shows the
            // next item, until the list is empty.
            rewardPopUp.SetUp(notice, () => { ShowRewardNews(news); });
        }

    }

    void SetupRewards(List<LeaderboarRewardBO> rewards, int type)
    {
        for (int i = 0; i < rewardScreens.Length; i++)
        {
            rewardScreens[i].SetActive(false);
        }
        // Type 1 maps to the first reward screen, so type must be at least 1 and no larger than
        // the number of screens.
        rewardScreens[type - 1].SetActive(true);


    }

    void ResetSprites()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetSprite(defaultSprite);
            // Turns each button back to its default sprite and makes it clickable again.
            buttons[i].GetComponent<Collider>().enabled = true;
        }

    }




    public void OnDailyPressed()
    {
        // Type codes 1, 2 and 3 here match the daily, weekly and monthly cases that
        // SetupLeaderboard checks.
        SingeltonBase<LeaderBoardManager>.Instance.ShowLeaderboard(1);
    }




    public void OnWeeklyPressed()
    {
        SingeltonBase<LeaderBoardManager>.Instance.ShowLeaderboard(2);
    }

    public void OnMonthlyPressed()
    {
        SingeltonBase<LeaderBoardManager>.Instance.ShowLeaderboard(3);
    }

    void OnGWPlacementPressed()
    {

    }

}
