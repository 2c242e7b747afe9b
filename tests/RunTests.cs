/*
 * Drives whole runs of the game through a scripted host and checks game logic fields, the saved
 * profile, shown panels, label texts and particle systems. Each action is timed against the fixed
 * road layout described below, so the runner meets a known item at a known second. Most tests
 * start with Run and advance with RunAt, using times measured from the start of the run. Where a
 * test seeds the profile, it calls Launch, sets GameSaves fields and calls GameSaves.Save before
 * Run, so the run reads those values. MeetTheWood is the shared setup for tests that need an
 * obstacle hit.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using VacuumShaders.CurvedWorld;
using Xunit;

// The road (example/Scenes.cs) scrolls at 10 units a second; from the start of a run the runner meets,
// in the centre lane: coins at 0.9-1.8 s and 4.9-5.8 s, a chest at 8.7 s, challenge items at 9.1-9.7 s,
// a tree at 12.4 s; on the left: shield 2.4, coin pack 6.4, wood 10.4, puncheable 14.4, fall-down 18.4;
// on the right: magnet 2.4, x2 score 6.4, stone 10.4, under-slide 14.4.
public class RunTests : GameTest
{
    /// <summary>
    /// Looked up through Host on every access rather than stored, so a test that starts a second
    /// run reads whatever Host.Find returns at that moment.
    /// </summary>
    static Game_Logic Logic { get { return Host.Find<Game_Logic>(); } }
    static ParticleManager Particles { get { return Host.Find<ParticleManager>(); } }
    /// <summary>
    /// Road pieces move toward negative z at 10 units a second, so tests compare this value at two
    /// times to tell whether the road moved or was placed ahead again.
    /// </summary>
    static float Z(string name) { return Obj(name).transform.position.z; }

    /// <summary>Starts a run, steers left after the chest and runs until t, past the wood at 10.4 s.</summary>
    void MeetTheWood(float t)
    {
        Run();
        // 8.9 s is just past the chest at 8.7 s in the centre lane. The single left swipe then
        // puts the runner in the left lane, where the wood stands.
        RunAt(8.9f);
        Host.Swipe("left");
        RunAt(t);
    }

    [Fact]
    public void ARunShowsTheHudScoresAndScrollsAndBends()
    {
        Run();
        // At 10 units a second, one second moves RoadPiece1 from about 0 to about -10, and the
        // score reaches about 20.
        RunAt(1);
        Assert.True(Shown("InGameMenu"));
        Assert.InRange(Logic.m_Score, 19, 22);
        Assert.Equal(Logic.m_Score.ToString(), Text("Score"));
        Assert.InRange(Z("RoadPiece1"), -10.5f, -9.5f);
        bool bent = false;
        // The bend is not checked at one fixed time: the loop steps a second at a time up to 19 s
        // and stops at the first non-zero bend y.
        for (int t = 2; t < 20 && !bent; t++)
        {
            RunAt(t);
            bent = CurvedWorld_Controller.get.GetBend().y != 0;
        }
        Assert.True(bent);
    }

    [Fact]
    public void SwipesSteerJumpSlideAndPushDownAndADoubleTapHeadBumps()
    {
        Player_Controller runner = Run();
        // There are only three lanes, so the extra swipe each way is ignored at the edge: two
        // lefts end at x -2, and three rights from there end at x 2.
        Host.Swipe("left");
        Host.Swipe("left");
        Host.Wait(0.5f);
        Assert.InRange(runner.transform.position.x, -2.01f, -1.99f);
        Host.Swipe("right");
        Host.Swipe("right");
        Host.Swipe("right");
        Host.Wait(0.5f);
        Assert.InRange(runner.transform.position.x, 1.99f, 2.01f);

        // The down swipe in mid-air pushes the runner back to y 0 within 0.2 s. That push counts
        // as a jump but not as a crouch.
        Host.Swipe("up");
        Host.Wait(0.1f);
        Assert.True(runner.transform.position.y > 0.5f);
        Host.Swipe("down");
        Host.Wait(0.2f);
        Assert.Equal(0, runner.transform.position.y);
        Assert.Equal("Run", runner.anim.state);
        Assert.Equal(1, runner.m_MissionJump);
        Assert.Equal(0, runner.m_MissionCrouch);

        // On the ground, a down swipe starts a slide and a later down swipe ends it. Each of these
        // two ground swipes adds one to the crouch count.
        Host.Swipe("down");
        Assert.True(runner.m_IsSliding);
        Assert.Equal("Slide", runner.anim.state);
        Assert.True(Particles.m_Crouch.isPlaying);
        Host.Wait(0.6f);
        Host.Swipe("down");
        Assert.False(runner.m_IsSliding);
        Assert.Equal(2, runner.m_MissionCrouch);

        // Two quick taps make the head bump. After it ends at about 1 s, another double tap is
        // refused, and only 2.1 s after the first bump does one work again. This pins a wait
        // between bumps of more than 1 s and at most 2.1 s.
        Host.Tap();
        Host.Tap();
        Assert.True(runner.m_Punched);
        Assert.Equal("Head", runner.anim.state);
        Host.Wait(1);
        Assert.False(runner.m_Punched);
        Host.Tap();
        Host.Tap();
        Assert.False(runner.m_Punched);
        Host.Wait(1.1f);
        Host.Tap();
        Host.Tap();
        Assert.True(runner.m_Punched);
    }

    [Fact]
    public void PiecesRecycleAheadAndTheRoadSpeedsUp()
    {
        Run();
        // Right after the start, each spawner and power-up parent has exactly one active child.
        foreach (Transform spawner in UnityEngine.Object.FindObjectsOfType<Spawn_Manager>(false).Select(c => c.transform)
            .Concat(UnityEngine.Object.FindObjectsOfType<Power_Ups>(false).Select(c => c.transform)))
            Assert.Equal(1, Enumerable.Range(0, spawner.childCount).Count(i => spawner.GetChild(i).gameObject.activeSelf));
        // Without recycling, RoadPiece1 would be near -115 by 11.5 s. A z of 84-88 shows it was
        // moved back ahead of the runner.
        RunAt(11.5f);
        Assert.InRange(Z("RoadPiece1"), 84, 88);
        Assert.Equal(5, Count("PropSet1") + Count("PropSet2"));
        // The road speed is direction.z: -10 at 24 s, -11 at 26 s and still at 49 s, -12 at 51 s.
        // So it grows by one within each of the windows 24-26 s and 49-51 s.
        RoadController piece = Host.Find<RoadController>();
        RunAt(24);
        Assert.Equal(-10, piece.direction.z);
        RunAt(26);
        Assert.Equal(-11, piece.direction.z);
        RunAt(49);
        Assert.Equal(-11, piece.direction.z);
        RunAt(51);
        Assert.Equal(-12, piece.direction.z);
        // Compared to three decimal places.
        Assert.Equal(0.1f, Host.Find<Player_Controller>().anim.GetFloat("Speed"), 3);
    }

    [Fact]
    public void TheTreeFallsAsTheRunnerPassesAndIsClearedAfterGameOver()
    {
        // With no ad ready, an obstacle ends the run at once instead of offering save-me.
        Advertisement.ready = false;
        Run();
        // 12.6 s is just past the tree at 12.4 s.
        RunAt(12.6f);
        Animator tree = Obj("Tree").GetComponent<Animator>();
        Assert.Equal("Tree_Fall", tree.state);
        // CanFall is set by hand so the test can check that game over clears it.
        tree.SetBool("CanFall", true);
        // The left lane leads into the puncheable at 14.4 s, which ends the run.
        Host.Swipe("left");
        RunAt(14.6f);
        Assert.True(GameSaves.GameOver);
        Assert.False(tree.GetBool("CanFall"));
    }

    [Fact]
    public void CoinsCountWithARisingSoundAndDoubleWithPermanentX2()
    {
        Run();
        // One coin of the first group (0.9-1.8 s) is taken by 1 s and all four by 2 s. The pickup
        // sound's one-shot clip name follows that count.
        RunAt(1);
        Assert.Equal("1", Text("RunCoins"));
        RunAt(2);
        Assert.Equal("4", Text("RunCoins"));
        Assert.Equal("CoinPickup4", Obj("CoinPickup").GetComponent<AudioSource>().oneShot.name);

        // With the permanent x2 saved, the same four coins show as 8.
        GameSaves.PermaDoubleCoins = true;
        GameSaves.Save();
        Run();
        RunAt(2);
        Assert.Equal("8", Text("RunCoins"));
    }

    [Fact]
    public void AMagnetPullsCoinsForTenSecondsAndComesBack()
    {
        Run();
        RunAt(2);
        // The right lane meets the magnet at 2.4 s.
        Host.Swipe("right");
        RunAt(3.5f);
        Assert.True(Logic.MagnetIsActive);
        Assert.True(Shown("MagnetTimer"));
        Assert.True(Particles.m_MagnetLoop.isPlaying);
        Assert.Equal(0.5f, Obj("MagnetLoop").GetComponent<AudioSource>().volume, 3);
        Assert.Equal(0, Count("Magnet"));
        // The runner stays in the right lane, yet both centre coin groups (4 + 4) are collected,
        // which shows the pull.
        RunAt(6);
        Assert.Equal("8", Text("RunCoins"));
        // One left swipe from the right lane returns the runner to the centre.
        Host.Swipe("left");
        RunAt(7.5f);
        Assert.Equal(1, Count("Magnet"));
        // The magnet was taken at 2.4 s, is still on at 12.3 s and is off by 12.5 s, so it lasts
        // about ten seconds.
        RunAt(12.3f);
        Assert.True(Logic.MagnetIsActive);
        RunAt(12.5f);
        Assert.False(Logic.MagnetIsActive);
        Assert.False(Shown("MagnetTimer"));
        Assert.False(Particles.m_MagnetLoop.isPlaying);
    }

    [Fact]
    public void TheShieldTimerLastsTenSecondsPlusItsUpgrade()
    {
        Launch();
        GameSaves.ShieldUpgrade = 1;
        GameSaves.Save();
        Run();
        RunAt(2);
        // Left takes the shield at 2.4 s, and the right swipe at 3 s returns to the centre, clear
        // of the wood.
        Host.Swipe("left");
        RunAt(3);
        Host.Swipe("right");
        Assert.True(Logic.IsShielded);
        Assert.True(Particles.m_ShieldLoop.isPlaying);
        // The shield ends between 14.3 and 14.5 s, about 12 s after the 2.4 s pickup. So 8.4 s is
        // its midpoint, and the fill is about 0.5 (checked to one decimal).
        RunAt(8.4f);
        Assert.Equal(0.5f, Obj("ShieldFill").GetComponent<UnityEngine.UI.Image>().fillAmount, 1);
        RunAt(14.3f);
        Assert.True(Logic.IsShielded);
        RunAt(14.5f);
        Assert.False(Logic.IsShielded);
        Assert.False(Shown("ShieldTimer"));
    }

    [Fact]
    public void ChestCoinsFollowTheChestLevelAndX2DoublesTheScore()
    {
        Launch();
        // With chest level 3, the amount checked below must be 31-129 coins on top of the 8 from
        // the two centre groups.
        GameSaves.ChestUpgrade = 3;
        GameSaves.Save();
        Run();
        RunAt(6);
        // Left at 6 s meets the coin pack at 6.4 s, and the chest particles play for it.
        Host.Swipe("left");
        RunAt(6.7f);
        Assert.InRange(int.Parse(Text("RunCoins")), 8 + 31, 8 + 129);
        Assert.True(Particles.m_Chest.isPlaying);

        // In a new run, right at 6 s takes the x2 score at 6.4 s, and left at 6.7 s goes back to
        // the centre.
        Run();
        RunAt(6);
        Host.Swipe("right");
        RunAt(6.7f);
        Host.Swipe("left");
        Assert.True(Particles.m_DoubleCoin.isPlaying);
        // Over the 1.1 s from 6.7 to 7.8 s the score must rise by 38-42, well above the roughly 20
        // a second seen at the start.
        float score = Logic.m_Score;
        RunAt(7.8f);
        Assert.InRange(Logic.m_Score - score, 38, 42);
    }

    [Fact]
    public void AnObstacleEndsInTheSaveMeOffer()
    {
        // 10.6 s is just past the wood at 10.4 s.
        MeetTheWood(10.6f);
        Assert.True(GameSaves.SaveMe);
        Assert.True(Shown("SaveMe"));
        Assert.True(Particles.m_ObstacleWood.isPlaying);
        // While the offer shows, the road stands still: RoadPiece1 keeps its z from 10.6 to 11.5
        // s.
        float z = Z("RoadPiece1");
        RunAt(11.5f);
        Assert.Equal(z, Z("RoadPiece1"));
    }

    [Fact]
    public void AShieldTakesOneHit()
    {
        Run();
        RunAt(2);
        // Staying in the left lane, the shield from 2.4 s absorbs the wood at 10.4 s without an
        // offer. The puncheable at 14.4 s then hits an unshielded runner.
        Host.Swipe("left");
        RunAt(10.6f);
        Assert.False(GameSaves.SaveMe);
        Assert.False(Logic.IsShielded);
        RunAt(14.6f);
        Assert.True(GameSaves.SaveMe);
    }

    [Fact]
    public void AHeadBumpBreaksAPuncheableAndASlidePassesUnder()
    {
        Run();
        // The double tap at 14 s comes before the puncheable at 14.4 s and breaks it, so no offer
        // follows.
        RunAt(13);
        Host.Swipe("left");
        RunAt(14);
        Host.Tap();
        Host.Tap();
        RunAt(14.8f);
        Assert.False(GameSaves.SaveMe);
        Assert.True(Particles.m_HeadPunch.isPlaying);

        // The right lane meets the under-slide at 14.4 s, and the slide started at 14 s passes
        // under it.
        Run();
        RunAt(13);
        Host.Swipe("right");
        RunAt(14);
        Host.Swipe("down");
        RunAt(14.8f);
        Assert.False(GameSaves.SaveMe);
    }

    [Fact]
    public void AFallDownDropsTheGroundAndAContinueRaisesIt()
    {
        Player_Controller runner = Run();
        // Left at 17.5 s runs into the fall-down at 18.4 s, which drops the ground to y -4.5.
        RunAt(17.5f);
        Host.Swipe("left");
        RunAt(18.6f);
        Assert.True(GameSaves.SaveMe);
        Assert.Equal(-4.5f, Obj("Ground").transform.position.y);
        Host.Wait(0.5f);
        // Continuing returns the runner to the centre lane. Within 3.5 s the ground is back at
        // -0.5, the runner is at y 0 and the run coins have grown.
        Host.Click("GameMenu_Controller.SaveMeButton");
        Host.Swipe("right");
        int coins = int.Parse(Text("RunCoins"));
        Host.Wait(3.5f);
        Assert.Equal(-0.5f, Obj("Ground").transform.position.y);
        Assert.Equal(0, runner.transform.position.y, 2);
        Assert.True(int.Parse(Text("RunCoins")) > coins);
    }

    [Fact]
    public void AFinishedVideoContinuesTheRunShielded()
    {
        MeetTheWood(11.4f);
        // About a second after the hit at 10.4 s, the offer's fill reads 0.15-0.25.
        Assert.InRange(Obj("SaveFill").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.15f, 0.25f);
        // A finished video closes the offer and shields the runner, and the score keeps rising
        // without game over.
        Host.Click("GameMenu_Controller.SaveMeButton");
        Assert.False(GameSaves.SaveMe);
        Assert.False(Shown("SaveMe"));
        Assert.True(Logic.IsShielded);
        float score = Logic.m_Score;
        RunAt(12.5f);
        Assert.True(Logic.m_Score > score);
        Assert.False(GameSaves.GameOver);
    }

    [Fact]
    public void SkippedOrTimedOutOrNoAdEndsTheRun()
    {
        // With a skipped video, clicking save-me goes straight to game over.
        Advertisement.result = ShowResult.Skipped;
        MeetTheWood(11);
        Host.Click("GameMenu_Controller.SaveMeButton");
        Assert.True(Shown("GameOver"));

        // Without a click the offer runs out on its own: the run is not over at 15.3 s, but game
        // over shows by 15.5 s.
        MeetTheWood(15.3f);
        Assert.False(GameSaves.GameOver);
        RunAt(15.5f);
        Assert.True(Shown("GameOver"));

        // With no ad ready, the offer is never shown and the runner is dead at once.
        Advertisement.ready = false;
        MeetTheWood(10.5f);
        Assert.False(GameSaves.SaveMe);
        Assert.True(Shown("GameOver"));
        Assert.True(Logic.m_IsDead);
    }

    [Fact]
    public void GameOverAddsUpTheRunAndSavesIt()
    {
        Launch();
        // Missions are underscore-separated fields split into arrays. Mission2 targets 30, with 4
        // already done.
        GameSaves.Mission1 = "1_A_1000_Run 1000 m in total".Split('_');
        GameSaves.Mission2 = "2_C_30_Collect 30 coins".Split('_');
        GameSaves.Mission2Progress = 4;
        GameSaves.Save();
        // The 8 coins of both centre groups are taken before the wood, and cancelling the offer
        // ends the run.
        MeetTheWood(11);
        Host.Click("GameMenu_Controller.SaveMeCancel");
        Assert.True(Shown("GameOver"));
        Assert.False(Shown("InGameMenu"));
        float score = Logic.m_Score;
        Assert.Equal(score.ToString(), Text("FinalScore"));
        Assert.Equal("8", Text("FinalCoins"));
        Assert.Equal("Collect 30 coins", Text("GameOverMission2"));
        // 4 saved plus 8 from this run gives 12, and 12/30 = 0.4.
        Assert.Equal(12f / 30, Obj("GameOverMission2Fill").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Assert.Equal(score, GameSaves.Mission1Progress);
        // 1008 is the 8 run coins added to a profile that held 1000.
        Assert.Equal(1008, GameSaves.Coins);
        Assert.Equal(score, GameSaves.Score);
        Assert.Equal("Your new high score is saved", Text("Message"));

        // With GameOver hidden, the shop's back button must bring it back.
        Obj("GameOver").SetActive(false);
        Host.Click("Shop.Back");
        Assert.True(Shown("GameOver"));

        // Launching again reads the saved profile, so the totals and the mission fill must have
        // been written.
        Launch();
        Assert.Equal(1008, GameSaves.Coins);
        Assert.Equal(score, GameSaves.Score);
        Assert.Equal(12, GameSaves.Mission2Progress);
        Assert.Equal(12f / 30, Obj("Mission2Fill").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
    }

    [Fact]
    public void PauseStopsTimeAndEscapeGoesBackToTheMenu()
    {
        Run();
        RunAt(1);
        Host.Click("GameMenu_Controller.Pause");
        Assert.True(Shown("PauseMenu"));
        float score = Logic.m_Score, z = Z("RoadPiece1");
        // While paused, neither the score nor the road moves over a full second.
        Host.Wait(1);
        Assert.Equal(score, Logic.m_Score);
        Assert.Equal(z, Z("RoadPiece1"));
        Host.Click("GameMenu_Controller.Resume");
        Host.Wait(0.5f);
        Assert.False(Shown("PauseMenu"));
        Assert.True(Logic.m_Score > score);

        // The back key held for three frames goes back once and does not quit in the menu.
        for (int i = 0; i < 3; i++)
        {
            // The key is set again each frame so it counts as held across all three frames.
            Input.SetKey(KeyCode.Escape);
            Engine.Frame(Host.FrameTime);
        }
        Assert.False(Engine.quit);
        Assert.True(Shown("MainMenu"));
        Assert.False(GameSaves.GameStart);
        Assert.False(Shown("InGameMenu"));
    }

    [Fact]
    public void RestartStartsANewRunAndMainMenuReturns()
    {
        // No ad is ready, so the wood ends the run at once and Restart is usable straight away.
        Advertisement.ready = false;
        MeetTheWood(10.6f);
        Host.Click("GameMenu_Controller.Restart");
        Host.Wait(0.3f);
        Assert.True(GameSaves.GameStart);
        Assert.True(Shown("InGameMenu"));
        Assert.False(Shown("MainMenu"));
        // A score of 1-10 after 0.3 s shows the count started again from zero.
        Assert.InRange(Logic.m_Score, 1, 10);

        Host.Click("GameMenu_Controller.BackToMainMenu");
        Host.Wait(0.3f);
        Assert.True(Shown("MainMenu"));
        Assert.False(GameSaves.GameStart);
    }

    [Fact]
    public void MissionsAndChallengeItemsAreAnnouncedInTheRun()
    {
        Launch();
        // Mission3 has five fields (action Jump, target 1). The challenge has three (target 3,
        // kind Item).
        GameSaves.Mission1 = "1_S_100_Run 100 m in one run".Split('_');
        GameSaves.Mission2 = "2_C_3_Collect 3 coins".Split('_');
        GameSaves.Mission3 = "3_A_Jump_1_Jump once".Split('_');
        GameSaves.Challenge = "3_Item_Find 3 golden eggs".Split('_');
        GameSaves.Save();
        Run();
        // About three coins of the first group are taken by 1.6 s, which meets Mission2's target
        // of 3.
        RunAt(1.6f);
        Assert.Equal("Mission2 Done", Text("MissionAccomplished"));
        Assert.True(Shown("MissionAccomplished"));
        RunAt(3.7f);
        Assert.False(Shown("MissionAccomplished"));
        // The single jump meets Mission3 at once.
        Host.Swipe("up");
        Assert.Equal("Mission3 Done", Text("MissionAccomplished"));
        // Mission1 counts the score, which runs about 20 a second, so it passes 100 near 5 s.
        RunAt(5.1f);
        Assert.Equal("Mission1 Done", Text("MissionAccomplished"));
        // The first challenge item (9.1-9.7 s) shows its own panel, and the mission banner text
        // stays as it was.
        RunAt(9.2f);
        Assert.True(Shown("ChallengeItemCollected"));
        Assert.Equal("Item collected", Text("ChallengeItemCollected"));
        Assert.Equal("Mission1 Done", Text("MissionAccomplished"));
    }

    [Fact]
    public void AJumpMissionIsDoneAtTheRunsOwnCountOfJumps()
    {
        Launch();
        // Saved progress on another mission must not advance the jump mission. It is still open
        // after two jumps and marked done by the third.
        GameSaves.Mission2Progress = 5;
        GameSaves.Mission3 = "3_A_Jump_3_Jump 3 times".Split('_');
        GameSaves.Save();
        Run();
        Host.Swipe("up");
        Host.Wait(2);
        Host.Swipe("up");
        Host.Wait(2);
        Assert.Equal("Jump 3 times", GameSaves.Mission3[4]);
        Host.Swipe("up");
        Assert.Equal("Mission Accomplished", GameSaves.Mission3[4]);
    }

    [Fact]
    public void EachShieldCountsOnceTowardItsMissionOverRuns()
    {
        Advertisement.ready = false;
        Launch();
        // For a four-field mission, index 3 holds the text, which becomes Mission Accomplished
        // when done.
        GameSaves.Mission2 = "2_S_2_Pick 2 shields".Split('_');
        GameSaves.Save();
        Run();
        RunAt(2);
        Host.Swipe("left");
        RunAt(3);
        Assert.Equal("Pick 2 shields", GameSaves.Mission2[3]);
        // The shield absorbs the wood, so the run ends at the puncheable with one shield counted
        // and the mission still open. A second run's shield finishes it.
        RunAt(14.6f);
        Assert.True(GameSaves.GameOver);
        Assert.Equal(1, GameSaves.Mission2Progress);

        Run();
        RunAt(2);
        Host.Swipe("left");
        RunAt(3);
        Assert.Equal("Mission Accomplished", GameSaves.Mission2[3]);
    }

    [Fact]
    public void ChallengeItemsCompleteTheDayAndGameOverPays()
    {
        Launch();
        GameSaves.Challenge = "2_Item_Find 2 golden eggs".Split('_');
        GameSaves.Save();
        // Read before the run, so the test can check the date moves on by exactly one day.
        DateTime next = GameSaves.NextDailyChallenge;
        Run();
        // By 9.5 s both items (9.1-9.7 s) are taken, which completes the day.
        RunAt(9.5f);
        Assert.Equal(2, GameSaves.ChallengeProgress);
        Assert.False(GameSaves.CanDoChallenge);
        Assert.Equal(1, GameSaves.ChallangeDays);
        Assert.Equal(next.AddDays(1), GameSaves.NextDailyChallenge);
        // With no ad, the wood leads directly to game over, where the prize panel shows.
        Advertisement.ready = false;
        Host.Swipe("left");
        RunAt(10.6f);
        Assert.True(Shown("ChallengePrize"));
        // 1000 + 4 + 4 plus a prize of 50-99, and the text shows the coins above 1008.
        Assert.InRange(GameSaves.Coins, 1000 + 4 + 4 + 50, 1000 + 4 + 4 + 99);
        Assert.Equal("You got " + (GameSaves.Coins - 1008) + " Coins", Text("ChallengePrizeText"));
    }

    [Fact]
    public void ANewDayCountsOnlyItsOwnItems()
    {
        Launch();
        GameSaves.Challenge = "2_Item_Find 2 golden eggs".Split('_');
        // Yesterday's finished state, with the next challenge due now.
        GameSaves.ChallengeProgress = 2;
        GameSaves.CanDoChallenge = false;
        GameSaves.ChallangeDays = 1;
        GameSaves.NextDailyChallenge = DateTime.Now;
        GameSaves.Save();
        Run();
        RunAt(1);
        // The new day reopens the challenge at progress 0, and the day count stays 1 until its own
        // two items are found at 9.5 s.
        Assert.True(GameSaves.CanDoChallenge);
        Assert.Equal(0, GameSaves.ChallengeProgress);
        Assert.Equal(1, GameSaves.ChallangeDays);
        RunAt(9.5f);
        Assert.Equal(2, GameSaves.ChallangeDays);
        Assert.True(GameSaves.ChallengePrizeGiver);
    }

    [Fact]
    public void AFoundItemStaysForTheDayAndAMissedDayStartsAtZero()
    {
        Launch();
        GameSaves.Challenge = "2_Item_Find 2 golden eggs".Split('_');
        // Progress 1 with no day change must survive the run's start.
        GameSaves.ChallengeProgress = 1;
        GameSaves.Save();
        Run();
        RunAt(1);
        Assert.Equal(1, GameSaves.ChallengeProgress);

        // The next challenge is two days past, so a day was missed: progress and the day count
        // drop to 0 and the challenge reopens.
        GameSaves.ChallangeDays = 3;
        GameSaves.NextDailyChallenge = DateTime.Now.AddDays(-2);
        GameSaves.Save();
        Run();
        RunAt(1);
        Assert.Equal(0, GameSaves.ChallengeProgress);
        Assert.Equal(0, GameSaves.ChallangeDays);
        Assert.True(GameSaves.CanDoChallenge);
    }

    [Fact]
    public void AfterFiveDaysTheBigPrizeShowsAndPays()
    {
        Launch();
        // Five finished days show the big prize on relaunch and reset the count. Claiming it adds
        // 20-99 coins to the 1000.
        GameSaves.ChallangeDays = 5;
        Relaunch();
        Assert.True(Shown("ChallengeBigPrize"));
        Assert.Equal(0, GameSaves.ChallangeDays);
        Host.Click("MainMenu_Controller.DailyChallengeCompletion");
        Assert.False(Shown("ChallengeBigPrize"));
        Assert.InRange(GameSaves.Coins, 1020, 1099);
    }

    [Fact]
    public void TheFrameRateIsDrawn()
    {
        Launch();
        Host.Wait(3);
        // The single label drawn shows the frame time in ms with its rate: 33.3 ms gives 30 fps.
        Assert.Equal("33.3 ms (30 fps)", GUI.labels.Single());
    }
}
