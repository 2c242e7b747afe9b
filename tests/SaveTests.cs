/*
 * Checks the saved profile apart from any run: a round trip through GameSaves.Save and Load, and
 * the refusal of a file that holds another serialized type. GameSaves is static, so parallel tests
 * are disabled for the assembly.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    public SaveTests()
    {
        // Each test instance gets a new temporary directory, so no test reads a file left by
        // another.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    [Fact]
    public void SaveThenLoadGivesBackTheProfile()
    {
        GameSaves.Coins = 1234;
        GameSaves.Mission1 = new[] { "1", "A", "300", "Run" };
        GameSaves.AvailableCharecter = new[] { true, false, true };
        GameSaves.NextDailyChallenge = new DateTime(2026, 3, 4);
        GameSaves.Music = false;
        GameSaves.Save();
        GameSaves.Coins = 0;
        GameSaves.Mission1 = null;
        GameSaves.AvailableCharecter = null;
        GameSaves.Music = true;
        // GameStart is set only in memory, and Load must turn it back to false.
        GameSaves.GameStart = true;

        GameSaves.Load();

        Assert.Equal(1234, GameSaves.Coins);
        Assert.Equal(new[] { "1", "A", "300", "Run" }, GameSaves.Mission1);
        Assert.Equal(new[] { true, false, true }, GameSaves.AvailableCharecter);
        Assert.Equal(new DateTime(2026, 3, 4), GameSaves.NextDailyChallenge);
        Assert.False(GameSaves.Music);
        Assert.False(GameSaves.GameStart);
    }

    [Fact]
    public void AFileOfAnotherTypeIsRefused()
    {
        // A serialized list stands where the profile file is expected.
        using (FileStream file = File.Create(Application.persistentDataPath + "/playerinfo.txt"))
            new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<int> { 1 });

        Assert.Throws<SerializationException>(() => GameSaves.Load());
        // The refused file is closed, so a save can replace it.
        GameSaves.Save();
    }
}
