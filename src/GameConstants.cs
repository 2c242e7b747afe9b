/*
 * Holds the string IDs of the game's achievements and its one leaderboard, plus small enums for
 * lane positions, sound and music toggles, shop items and bend directions.
 */
using UnityEngine;

//Google play service constants
public static class GPSC 
{
	public const string achievement_jump_50_times	= "YOUR_ACHIEVEMENT_JUMP_50_TIMES_ID";
	public const string achievement_run_2000_meter 	= "YOUR_ACHIEVEMENT_RUN_2000_METER_ID";
	public const string achievement_collect_challenge_items = "YOUR_ACHIEVEMENT_COLLECT_CHALLENGE_ITEMS_ID";
	public const string achievement_crouch_15_times = "YOUR_ACHIEVEMENT_CROUCH_15_TIMES_ID";
	public const string leaderboard_farm_escape_scores = "YOUR_LEADERBOARD_FARM_ESCAPE_SCORES_ID";
	public const string achievement_collect_200_coins = "YOUR_ACHIEVEMENT_COLLECT_200_COINS_ID" ;
}
public enum E_XPosition
{
	Left,
	Center,
	Right,
	/// <summary>
	/// Count comes after the three positions, so its value is 3 and can serve as the number of
	/// positions.
	/// </summary>
	Count,
};

public enum m_SoundControll
{
	SoundOFF,
	SoundON,
	MusicOFF,
	MusicON
};

public enum e_ShopItems
{
	Shield,
	ShieldUpgrade,
	MagnetUpgrade,
	x2ScoreUpgrade,
	ChestUpgrade,
	x2CoinsUpgrade
};
public enum m_BendDirection
{
	Left,
	Center,
	Right
};
