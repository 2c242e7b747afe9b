/*
 * Drives the game's menu through the test host: each test launches, optionally changes GameSaves
 * or the clock-based save fields, launches again, and checks GameSaves values and UI objects found
 * by name. Clicks name a handler as "Class.Method", and the number passed picks which option or
 * slot it acts on. Many checks work from the starting balance of 1000 coins, so prices are read
 * off as differences between balances. A later Launch in the same test starts the scenes again on
 * the same folder, so it shows what the game itself kept.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashShowsThreeSecondsThenTheGameSceneLoads()
    {
        // Starts without Launch, which would already wait 3.5 seconds, past the point checked
        // here.
        Host.Start(folder, 1);
        Host.Wait(2.9f);
        Assert.NotNull(Host.Find<SceneLoader>());
        Assert.Null(Host.Find<MainMenu_Controller>());
        // At 3.1 seconds the splash has gone and the menu exists, so the switch falls between 2.9
        // and 3.1 seconds.
        Host.Wait(0.2f);
        Assert.Null(Host.Find<SceneLoader>());
        Assert.NotNull(Host.Find<MainMenu_Controller>());
    }

    [Fact]
    public void FirstLaunchMakesAProfileAndALaterLaunchRestoresIt()
    {
        Launch();
        Assert.True(File.Exists(folder + "/playerinfo.txt"));
        Assert.Equal(1000, GameSaves.Coins);
        Assert.Equal(new[] { true, false, false }, GameSaves.AvailableCharecter);
        Assert.Equal(0, GameSaves.CharecterID);
        Assert.True(GameSaves.Sound && GameSaves.Music);
        Assert.Equal("1", GameSaves.Mission1[0]);
        Assert.Equal("2", GameSaves.Mission2[0]);
        Assert.Equal("3", GameSaves.Mission3[0]);
        Assert.Equal("Item", GameSaves.Challenge[1]);
        Assert.Equal(GameSaves.Mission1[3], Text("Mission1"));
        Assert.Equal("1000", Text("Coins"));

        // Saved explicitly, so the next launch has to read 10 back from the profile instead of
        // making a new one.
        GameSaves.Coins = 10;
        GameSaves.Save();
        string mission = GameSaves.Mission2[3];
        // Seed 2 differs from the first launch, so the unchanged mission text shows it comes from
        // the save rather than from a fresh draw.
        Launch(2);
        Assert.Equal(10, GameSaves.Coins);
        Assert.Equal(mission, Text("Mission2"));
    }

    [Fact]
    public void SoundAndMusicSwitchAndTheIconsFollowAtTheNextLaunch()
    {
        Launch();
        AudioSource music = Obj("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // Options 0 and 2 turn sound and music off; options 1 and 3 below turn them back on.
        Host.Click("MainMenu_Controller.SoundOptions", 0);
        Host.Click("MainMenu_Controller.SoundOptions", 2);
        Assert.False(Host.Find<SoundManager>().IsSoundOn);
        Assert.False(music.isPlaying);
        // Relaunched without GameSaves.Save, so the off icons prove the switches were kept by the
        // game.
        Launch();
        Assert.True(Shown("SoundOFF") && !Shown("SoundON"));
        Assert.True(Shown("MusicOFF") && !Shown("MusicON"));
        Host.Click("MainMenu_Controller.SoundOptions", 1);
        Host.Click("MainMenu_Controller.SoundOptions", 3);
        Assert.True(Host.Find<SoundManager>().IsSoundOn);
        Assert.True(Obj("Music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SwipesMoveTheCarouselOneStepAtATimeWithinItsEnds()
    {
        Launch();
        SkinChange carousel = Host.Find<SkinChange>();
        // Already at item 0, a right swipe leaves the carousel where it is.
        Host.Swipe("right");
        Host.Wait(0.6f);
        Assert.Equal(0, carousel.m_CurrentItemID);
        // Two swipes with no wait between them move only one step, from 0 to 1.
        Host.Swipe("left");
        Host.Swipe("left");
        Host.Wait(0.5f);
        Assert.Equal(1, carousel.m_CurrentItemID);
        Assert.Equal("500", Text("CharacterPrice2"));
        Assert.Equal("Buy", Text("SelectBuy"));
        // From 1 the first left reaches 2 and the second is stopped by the last end.
        Host.Swipe("left");
        Host.Wait(0.6f);
        Host.Swipe("left");
        Host.Wait(0.6f);
        Assert.Equal(2, carousel.m_CurrentItemID);
        Host.Swipe("right");
        Host.Wait(0.6f);
        Host.Swipe("right");
        Host.Wait(0.6f);
        Assert.Equal(0, carousel.m_CurrentItemID);
        Assert.Equal("Available", Text("CharacterPrice1"));
        Assert.Equal("Select", Text("SelectBuy"));
    }

    [Fact]
    public void BuyingSelectingAndTooFewCoins()
    {
        Launch();
        Host.Swipe("left");
        Host.Wait(0.6f);
        // Buying item 1 takes 500 of the 1000 coins and also selects it, which changes the hat and
        // the skin texture.
        Host.Click("MainMenu_Controller.SelectOrBuyCharecter");
        Assert.Equal(500, GameSaves.Coins);
        Assert.Equal("You have bought new skin!", Text("Message"));
        Assert.Equal(1, GameSaves.CharecterID);
        Assert.True(Shown("Hat2") && !Shown("Hat1"));
        Assert.Equal("Skin2", Host.Find<Game_Logic>().m_PlayerMeshRenderer.materials[0].textures["_MainTex"].name);

        // Item 2 costs more than the 500 left, so the purchase is refused and the balance stays.
        Host.Swipe("left");
        Host.Wait(0.6f);
        Host.Click("MainMenu_Controller.SelectOrBuyCharecter");
        Assert.Equal("You don't have enough coins", Text("Message"));
        Assert.Equal(500, GameSaves.Coins);

        Launch();
        Assert.True(GameSaves.AvailableCharecter[1]);
        Assert.Equal(1, GameSaves.CharecterID);
        // After the launch the carousel stands on item 0 again, so the click selects it instead of
        // buying, and the coins stay at 500.
        Host.Click("MainMenu_Controller.SelectOrBuyCharecter");
        Assert.Equal(0, GameSaves.CharecterID);
        Assert.Equal(500, GameSaves.Coins);
    }

    [Fact]
    public void ShopUpgradesUpToTheLastLevel()
    {
        Launch();
        // Option 2 upgrades the magnet: the first level costs 100 (1000 to 900).
        Host.Click("Shop.ShopController", 2);
        Assert.Equal(900, GameSaves.Coins);
        Assert.True(Shown("MagnetLevel2"));
        Assert.Equal("200", Text("MagnetUpgradePrice"));
        // Two more levels at 200 and then 400 (900 to 700 to 300) reach level 3, the last, which
        // disables the button.
        Host.Click("Shop.ShopController", 2);
        Host.Click("Shop.ShopController", 2);
        Assert.Equal(300, GameSaves.Coins);
        Assert.Equal(3, GameSaves.Magnetupgrade);
        Assert.True(Shown("MagnetLevel4"));
        Assert.False(Obj("MagnetUpgradeButton").GetComponent<Button>().interactable);
        // A click at the last level takes nothing.
        Host.Click("Shop.ShopController", 2);
        Assert.Equal(300, GameSaves.Coins);

        // A shield costs 200 (300 to 100), so the second one fails with 100 left.
        Host.Click("Shop.ShopController", 0);
        Assert.Equal(1, GameSaves.Shields);
        Host.Click("Shop.ShopController", 0);
        Assert.Equal("Not enough coins", Text("ShopMessage"));
        // Option 5 is paid in diamonds, so the coin balance does not change once 5 diamonds are
        // given.
        Host.Click("Shop.ShopController", 5);
        Assert.Equal("Not enough diamonds", Text("ShopMessage"));
        GameSaves.Diamonds = 5;
        Host.Click("Shop.ShopController", 5);
        Assert.True(GameSaves.PermaDoubleCoins);
        Assert.True(Shown("X2CoinsOwned1"));
        // Coins at 100 and the owned double coins survive the launch, and the button stays
        // disabled.
        Launch();
        Assert.Equal(100, GameSaves.Coins);
        Assert.True(GameSaves.PermaDoubleCoins);
        Assert.False(Obj("X2CoinsButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void BackReturnsToTheMenu()
    {
        Launch();
        // Hides the menu first so that Back has something to show.
        Obj("MainMenu").SetActive(false);
        Host.Click("Shop.Back");
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void SkippingMissionsAndDrawingANewSet()
    {
        Launch();
        Assert.Equal(GameSaves.Mission3[4], Text("Mission3"));
        // Skipping mission 1 costs 500 and marks it done.
        Host.Click("MainMenu_Controller.MissionCanceller", 0);
        Assert.Equal(500, GameSaves.Coins);
        Assert.Equal("Mission Accomplished", Text("Mission1"));
        Assert.True(Shown("MissionDone1") && !Shown("SkipMission1"));
        // The second skip takes the last 500 coins, so the third is refused.
        Host.Click("MainMenu_Controller.MissionCanceller", 1);
        Host.Click("MainMenu_Controller.MissionCanceller", 2);
        Assert.Equal("You don't have enough coins", Text("Message"));
        Assert.Equal(0, GameSaves.Coins);

        GameSaves.Coins = 500;
        // With the last open mission skipped, the set is complete: the multiplier becomes 2, a new
        // set is drawn with its progress at 0, and mission 3 is open again.
        Host.Click("MainMenu_Controller.MissionCanceller", 2);
        Assert.Equal(2, GameSaves.Multiplayer);
        Assert.NotEqual("Mission Accomplished", GameSaves.Mission1[3]);
        Assert.Equal(GameSaves.Mission1[3], Text("Mission1"));
        Assert.Equal(0, GameSaves.Mission1Progress);
        Assert.True(Shown("SkipMission3") && !Shown("MissionDone3"));
        // Skipping mission 3 of the new set costs 500 again; the start button then shows the
        // multiplier of 2.
        GameSaves.Coins = 500;
        Host.Click("MainMenu_Controller.MissionCanceller", 2);
        Assert.Equal(0, GameSaves.Coins);
        Assert.True(Shown("MissionDone3"));
        Host.Click("MainMenu_Controller.StartPlaying");
        Assert.Equal("2x", Text("Multiplier"));
    }

    [Fact]
    public void ChallengeDayRules()
    {
        Launch();
        // A challenge due now is open again after a relaunch.
        GameSaves.CanDoChallenge = false;
        GameSaves.NextDailyChallenge = DateTime.Now;
        Relaunch();
        Assert.True(GameSaves.CanDoChallenge);

        GameSaves.ChallangeDays = 3;
        GameSaves.ChallengeProgress = 1;
        // Two days late: the streak of 3 and the progress are both reset, and the next challenge
        // moves to today.
        GameSaves.NextDailyChallenge = DateTime.Now.AddDays(-2);
        Relaunch();
        Assert.Equal(0, GameSaves.ChallangeDays);
        Assert.Equal(0, GameSaves.ChallengeProgress);
        Assert.Equal(DateTime.Now.Day, GameSaves.NextDailyChallenge.Day);

        // A challenge due tomorrow stays locked.
        GameSaves.NextDailyChallenge = DateTime.Now.AddDays(1);
        Relaunch();
        Assert.False(GameSaves.CanDoChallenge);

        // Across a month's end: the 31st's open challenge stays open on the 1st, and one done on
        // the 31st stays locked that day; neither restarts the streak.
        MainMenu_Controller menu = Host.Find<MainMenu_Controller>();
        GameSaves.ChallangeDays = 3;
        GameSaves.CanDoChallenge = true;
        GameSaves.NextDailyChallenge = new DateTime(2026, 12, 31, 20, 0, 0);
        // Sets the menu's clock directly and calls the timer, so no relaunch or real date is
        // needed.
        menu.m_Currtime = new DateTime(2027, 1, 1, 9, 0, 0);
        menu.DailyChallengeTimer();
        Assert.True(GameSaves.CanDoChallenge);
        GameSaves.CanDoChallenge = false;
        GameSaves.NextDailyChallenge = menu.m_Currtime;
        // A challenge done on the 1st, seen with the clock at the 31st, is not yet due, so it
        // stays locked.
        menu.m_Currtime = new DateTime(2026, 12, 31, 21, 0, 0);
        menu.DailyChallengeTimer();
        Assert.False(GameSaves.CanDoChallenge);
        Assert.Equal(3, GameSaves.ChallangeDays);
    }

    [Fact]
    public void DailyBonusADayLaterIsShownAndClaimed()
    {
        Launch();
        Assert.True(Shown("Gifts"));
        // The first claim pays 100 (1000 to 1100).
        Host.Click("DailyBonusController.ClaimDailyBonus");
        Assert.Equal(1100, GameSaves.Coins);
        Assert.Equal(1, GameSaves.DailyPrizeProgress);
        Assert.True(Shown("BonusTimer"));

        // Taken 25 hours back: the gift is offered again and the second claim pays 200 (1100 to
        // 1300).
        GameSaves.DailyChestTakeTime = DateTime.Now.AddHours(-25);
        Relaunch();
        Assert.True(Shown("Gifts") && Shown("Claimed") && !Shown("BonusTimer"));
        Host.Click("DailyBonusController.ClaimDailyBonus");
        Assert.Equal(1300, GameSaves.Coins);
    }

    [Fact]
    public void UnderADayCountsDownAndTwoDaysRestart()
    {
        Launch();
        // Progress 4 with the chest taken an hour ago keeps the gift hidden behind the countdown.
        GameSaves.DailyPrizeProgress = 4;
        GameSaves.DailyChestTakeTime = DateTime.Now.AddHours(-1);
        Relaunch();
        Assert.False(Shown("Gifts"));
        // 24 hours less the hour and a few seconds of real time gives 22:59:5x; the prefix allows
        // 1 to 10 seconds to pass.
        Assert.StartsWith("22:59:5", Text("BonusCountdown"));

        // Two days later the gift is back and the prize progress restarts from 4 at 0.
        GameSaves.DailyChestTakeTime = DateTime.Now.AddDays(-2);
        Relaunch();
        Assert.True(Shown("Gifts"));
        Assert.Equal(0, GameSaves.DailyPrizeProgress);
    }

    [Fact]
    public void TheCountdownEndsInTheNextBonus()
    {
        Launch();
        // Taken 1.2 seconds short of a day, so the gift is still hidden at the relaunch.
        GameSaves.DailyChestTakeTime = DateTime.Now.AddHours(-24).AddSeconds(1.2);
        Relaunch();
        Assert.False(Shown("Gifts"));
        // The game reads the clock when the countdown ends, so real time has to pass too.
        System.Threading.Thread.Sleep(1500);
        // After the 1.5 seconds of real sleep the day has passed, and 1.5 seconds of frames let
        // the countdown notice it.
        Host.Wait(1.5f);
        Assert.True(Shown("Gifts"));
    }

    [Fact]
    public void LeaderboardNeedsSignIn()
    {
        Launch();
        Host.Click("MainMenu_Controller.ShowLeaderboard");
        Assert.False(Shown("MessageBox"));

        // With sign-in failing, the same click shows "No Connection" instead of the board.
        PlayGamesPlatform.signInFails = true;
        Launch();
        Host.Click("MainMenu_Controller.ShowLeaderboard");
        Assert.Equal("No Connection", Text("Message"));
    }

    [Fact]
    public void EscapeInTheMenuQuits()
    {
        Launch();
        // Escape in the menu ends the game through Application.Quit, which sets the engine's quit
        // flag.
        Host.Escape();
        Assert.True(Engine.quit);
    }
}
