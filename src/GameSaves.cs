/*
 * Holds the player's saved state in static fields that any script reads and writes directly, and
 * moves it to and from one binary file under Application.persistentDataPath. Save copies the
 * statics into a PlayerData and serializes it with BinaryFormatter. Load does the reverse and uses
 * PlayerDataBinder to limit which types the stream may name. When there is no file, Load fills in
 * starting values, some built by MainMenu_Controller, and saves them at once. Both methods copy
 * fields one by one, so a new saved field needs a PlayerData member and a line in each method.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;

/// <summary>
/// The members of PlayerData are what the file stores; it has to stay [Serializable] for
/// BinaryFormatter to write it.
/// </summary>
[Serializable]
class PlayerData
{
    public float Score;
    public int Coins;
    public int Diamonds;
    public int Shields;
    public bool Sound;
    public bool Music;
    public string[] Mission1;
    public string[] Mission2;
    public string[] Mission3;
    public float Mission1Progress;
    public int Mission2Progress;
    public int Mission3Progress;
    public int Multiplayer;
    public int DailyPrizeProgress;
    public string[] Challenge;
    public int ChallangeDays;
    public bool CanDoChallenge;
    public bool ChallengePrizeGiver;
    public int ChallengeProgress;
    public System.DateTime DailyChestTakeTime;
    public System.DateTime NextDailyChallenge;
    public int Magnetupgrade;
    public int ChestUpgrade;
    public int x2ScoreUpgrade;
    public int ShieldUpgrade;
    public bool PermaDoubleCoins;
    public int CharecterID;
    public bool[] AvailableCharecter;
    public bool GameStart;
    public bool GameOver;
    public bool Restart;
    public bool SaveMe;
}

/// <summary>
/// Deserialize asks the binder for each type named in the stream. Only PlayerData, string[], bool[]
/// and DateTime are mapped; any other name throws SerializationException, which ends Load before
/// any static is set.
/// </summary>
sealed class PlayerDataBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        // Matching uses only the full type name and ignores assemblyName, so the binding works
        // whatever assembly name the file records.
        if (typeName == typeof(PlayerData).FullName) return typeof(PlayerData);
        if (typeName == typeof(string[]).FullName) return typeof(string[]);
        if (typeName == typeof(bool[]).FullName) return typeof(bool[]);
        if (typeName == typeof(DateTime).FullName) return typeof(DateTime);
        throw new SerializationException("Unexpected type in save data: " + typeName);
    }
}

public class GameSaves : MonoBehaviour
{
    //Static Fields
    public static float Score;
    public static int Coins;
    public static int Diamonds;
    public static int Shields;
    public static bool Sound;
    public static bool Music;
    public static string[] Mission1;
    public static string[] Mission2;
    public static string[] Mission3;
    public static float Mission1Progress;
    public static int Mission2Progress;
    public static int Mission3Progress;
    public static int Multiplayer;
    public static int DailyPrizeProgress;
    public static string[] Challenge;
    public static int ChallangeDays;
    public static bool CanDoChallenge;
    public static bool ChallengePrizeGiver;
    public static int ChallengeProgress;
    public static System.DateTime DailyChestTakeTime;
    public static System.DateTime NextDailyChallenge;
    public static int Magnetupgrade;
    public static int ChestUpgrade;
    public static int x2ScoreUpgrade;
    public static int ShieldUpgrade;
    public static bool PermaDoubleCoins;
    public static int CharecterID;
    public static bool[] AvailableCharecter;
    public static bool GameStart;
    public static bool GameOver;
    public static bool Restart;
    public static bool SaveMe;
    /// <summary>
    /// CoinGetDeltaTime is not part of PlayerData, so it always starts at 1.0 and is never saved.
    /// </summary>
    public static float CoinGetDeltaTime = 1.0f;
    //Statuc Methods
    public static void Load()
    {
        // Until Load runs, the statics hold C# defaults such as null mission arrays and a
        // Multiplayer of 0, so it has to run before other code reads them.
        if (File.Exists(Application.persistentDataPath + "/playerinfo.txt"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new PlayerDataBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/playerinfo.txt", FileMode.Open);
            // A binder rejection or a corrupt file throws before Close; the using still closes the
            // stream, and no field is loaded.
            PlayerData data = (PlayerData)bf.Deserialize(file);
            file.Close();
            SaveMe = data.SaveMe;
            Restart = data.Restart;
            DailyPrizeProgress = data.DailyPrizeProgress;
            Multiplayer = data.Multiplayer;
            // GameStart is never read from the file and always starts false; Save leaves it out
            // too, so the file keeps the default false.
            GameStart = false;
            GameOver = data.GameOver;
            Diamonds = data.Diamonds;
            AvailableCharecter = data.AvailableCharecter;
            CharecterID = data.CharecterID;
            ChallengePrizeGiver = data.ChallengePrizeGiver;
            CanDoChallenge = data.CanDoChallenge;
            ChallangeDays = data.ChallangeDays;
            Challenge = data.Challenge;
            ChallengeProgress = data.ChallengeProgress;
            NextDailyChallenge = data.NextDailyChallenge;
            DailyChestTakeTime = data.DailyChestTakeTime;
            Mission1 = data.Mission1;
            Mission2 = data.Mission2;
            Mission3 = data.Mission3;
            Mission1Progress = data.Mission1Progress;
            Mission2Progress = data.Mission2Progress;
            Mission3Progress = data.Mission3Progress;
            Score = data.Score;
            Coins = data.Coins;
            Sound = data.Sound;
            Shields = data.Shields;
            Magnetupgrade = data.Magnetupgrade;
            ChestUpgrade = data.ChestUpgrade;
            x2ScoreUpgrade = data.x2ScoreUpgrade;
            ShieldUpgrade = data.ShieldUpgrade;
            PermaDoubleCoins = data.PermaDoubleCoins;
            Music = data.Music;
        }
        else
        {
            SaveMe = false;
            Restart = false;
            DailyPrizeProgress = 0;
            Multiplayer = 1;
            GameStart = false;
            GameOver = false;
            Diamonds = 0;
            // This branch calls MainMenu_Controller.instance, so it works only while that
            // controller exists and has set its instance.
            AvailableCharecter = MainMenu_Controller.instance.CharecterList();
            CharecterID = 0;
            Sound = true;
            Music = true;
            ChallangeDays = 0;
            CanDoChallenge = true;
            ChallengePrizeGiver = false;
            NextDailyChallenge = MainMenu_Controller.instance.CurrentTimeChecker();
            // Each mission comes from its own GenerateNewMission call, taking element 0, 1 and 2
            // in turn, and is split on '_' into fields.
            Mission1 = CSVReader.MissionType1(MainMenu_Controller.instance.GenerateNewMission()[0]);
            Mission2 = CSVReader.MissionType2(MainMenu_Controller.instance.GenerateNewMission()[1]);
            Mission3 = CSVReader.MissionType3(MainMenu_Controller.instance.GenerateNewMission()[2]);
            Challenge = MainMenu_Controller.instance.GenerateNewChallenge();
            ChallengeProgress = 0;
            Mission1Progress = 0;
            Mission2Progress = 0;
            Mission3Progress = 0;
            // A new player starts with 1000 coins, a multiplier of 1, and sound and music on.
            Coins = 1000;
            Score = 0;
            Shields = 0;
            Magnetupgrade = 0;
            ChestUpgrade = 0;
            x2ScoreUpgrade = 0;
            ShieldUpgrade = 0;
            PermaDoubleCoins = false;
            // Saving right away means the next Load takes the file branch.
            Save();
        }
    }
    public static void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create replaces any existing file, so each Save writes the whole state from
        // scratch.
        FileStream file = File.Create(Application.persistentDataPath + "/playerinfo.txt");
        PlayerData data = new PlayerData();
        data.SaveMe = SaveMe;
        data.Restart = Restart;
        data.DailyPrizeProgress = DailyPrizeProgress;
        data.Multiplayer = Multiplayer;
        data.GameOver = GameOver;
        data.Diamonds = Diamonds;
        data.AvailableCharecter = AvailableCharecter;
        data.CharecterID = CharecterID;
        data.ChallengePrizeGiver = ChallengePrizeGiver;
        data.CanDoChallenge = CanDoChallenge;
        data.ChallangeDays = ChallangeDays;
        data.Challenge = Challenge;
        data.NextDailyChallenge = NextDailyChallenge;
        data.DailyChestTakeTime = DailyChestTakeTime;
        data.Mission1 = Mission1;
        data.Mission2 = Mission2;
        data.Mission3 = Mission3;
        data.ChallengeProgress = ChallengeProgress;
        data.Mission1Progress = Mission1Progress;
        data.Mission2Progress = Mission2Progress;
        data.Mission3Progress = Mission3Progress;
        data.Score = Score;
        data.Coins = Coins;
        data.Sound = Sound;
        data.Music = Music;
        data.Shields = Shields;
        data.Magnetupgrade = Magnetupgrade;
        data.ChestUpgrade = ChestUpgrade;
        data.x2ScoreUpgrade = x2ScoreUpgrade;
        data.ShieldUpgrade = ShieldUpgrade;
        data.PermaDoubleCoins = PermaDoubleCoins;
        // Arrays are written with their current contents, and a null array is written and read
        // back as null.
        bf.Serialize(file, data);
        file.Close();
    }
}
