/*
 * Static helpers that split CSV text into rows on newlines, then split a row into fields on commas
 * or underscores; Missions and Challenge pick their row at random.
 */
using UnityEngine;

public class CSVReader : MonoBehaviour
{
    //Fields
    public TextAsset csvFile;

    public static string[] Missions(string csvText)
    {
        string[] Row = csvText.Split('\n');
        // The int overload of Random.Range excludes its upper bound, so every row from 0 to Length
        // - 1 can be picked.
        string[] col = Row[Random.Range(0, Row.Length)].Split(',');
        return col;
    }

    public static string[] Challenge(string challenge)
    {
        string[] Row = challenge.Split('\n');
        string[] col = Row[Random.Range(0, Row.Length)].Split('_');
        return col;
    }

    public static string[] MissionType1(string mission)
    {
        string[] col = mission.Split('_');
        return col;
    }

    public static string[] MissionType2(string mission)
    {
        string[] col = mission.Split('_');
        return col;
    }

    public static string[] MissionType3(string mission)
    {
        string[] col = mission.Split('_');
        return col;
    }

    public static string[] DailyBonus(string csvText)
    {
        string[] Row = csvText.Split('\n');
        return Row;
    }
}
