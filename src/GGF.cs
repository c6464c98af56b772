using UnityEngine;

// The game's globals: the player's state, the options and the progress, kept across scenes.
// The options and the mission are stored in PlayerPrefs, and the game starts from what is stored.
public static class GGF
{
	// GUI design size; OnGUI scales it to the screen
	public static float nw = 960;
	public static float nh = 640;

	// options
	public static int playSfx = PlayerPrefs.GetInt("GameSFX", 1);
	public static int MouseMode = PlayerPrefs.GetInt("MouseMode", 0);
	public static int showSubtitles = PlayerPrefs.GetInt("Subtitles", 1);
	public static int vibration = PlayerPrefs.GetInt("Vibration", 1);
	public static int Cheats = PlayerPrefs.GetInt("Cheats", 0);
	public static int LowQuality;
	public static int pass = 1;

	// progress
	public static string Mission = PlayerPrefs.GetString("Mission") != "" ? PlayerPrefs.GetString("Mission") : "stage-001-opening";
	public static string NextMission = "";
	public static int Chapter = 1;
	public static int CheckPoint;
	public static int CurrentPoint;
	public static int GoodEnding = 1;
	static float playStart;
	// the time played since the new game, as minutes:seconds (game time: a pause does not count)
	public static string TotalTime { get { float t = Time.time - playStart; return Mathf.Floor(t / 60) + ":" + Mathf.Floor(t % 60).ToString("00"); } }
	public static int TotalDeaths;
	public static int TotalKills;
	public static int HeadShots;
	public static int AllShots;

	// the player
	public static bool PlayerAlive = true;
	public static bool PlayerHurt;
	public static bool dying;
	public static int lifePoints = 6;
	public static int Damage = 1;
	public static int PlayerRating = 100;
	public static int PlayerSpeed = 5;
	public static bool coverPressed;
	// the clip of the player's gun, the Gun on the main camera
	static Gun playerGun { get { return Camera.main.GetComponent<Gun>(); } }
	public static int ClipSize { get { return playerGun.ClipSize; } }
	public static int pbullets { get { return playerGun.Bullets; } set { playerGun.Bullets = value; } }
	public static bool RelicArmed;
	public static bool RELICFIRING;
	public static bool UnlimitedAmmo;
	public static string DeathMessage = "You've Been Killed";

	// the game
	public static bool gamePaused;
	public static bool BossBattle;
	public static int BossHealth;
	public static Color originalAmbient;

	static GGF()
	{
		AudioListener.pause = playSfx == 0;
	}

	public static void pauseGame()
	{
		gamePaused = !gamePaused;
		Time.timeScale = gamePaused ? 0 : 1;
	}

	public static void savePreferences()
	{
		PlayerPrefs.SetString("Mission", Mission);
		PlayerPrefs.SetInt("GameSFX", playSfx);
		PlayerPrefs.SetInt("MouseMode", MouseMode);
		PlayerPrefs.SetInt("Subtitles", showSubtitles);
		PlayerPrefs.SetInt("Vibration", vibration);
		PlayerPrefs.SetInt("Cheats", Cheats);
	}

	// A new game: the progress and the player start over.
	public static void ResetGame()
	{
		Mission = "stage-001-opening";
		Chapter = 1;
		CheckPoint = 0;
		CurrentPoint = 0;
		GoodEnding = 1;
		playStart = Time.time;
		TotalDeaths = 0;
		TotalKills = 0;
		HeadShots = 0;
		AllShots = 0;
		PlayerAlive = true;
		dying = false;
		lifePoints = 6;
		PlayerRating = 100;
		RelicArmed = false;
		UnlimitedAmmo = false;
	}
}
