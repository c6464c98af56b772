/*
 * Each test runs one scene through Host.Run and checks the frame at which some text first shows in
 * the trace. Where the same text recurs, a start frame is passed to Trace.Frame so that an earlier
 * match is skipped. Prefs seeds the stored settings that the host reads through its PLAYERPREFS
 * file. Several tests read that file back after the run, or pass it to a second run, to check what
 * persists. The death chain's trace is built once and shared by three tests, which measure their
 * frames from its main-menu load.
 */
using System;
using System.IO;
using Xunit;

// The menus and screens (issue 4, J2 to J12), each run from tests/scenes/menus/.
public class Menus
{
	// A PlayerPrefs file holding these lines, as an earlier session left it.
	static string Prefs(string lines)
	{
		// GetTempFileName makes an empty file, which WriteAllText then fills. The file is left on
		// disk, so a test can read what the host stored in it or reuse it for a later run.
		string file = Path.GetTempFileName();
		File.WriteAllText(file, lines);
		return file;
	}

	// One run of the death chain: the death screen, the main menu's stats, a new game.
	static readonly Lazy<Trace> death = new Lazy<Trace>(() => Host.Run("menus/death.scene"));

	[Fact]
	public void MainMenuButtonsSwitchScreensEscapeTogglesPauseAndContinueLoadsTheMission()
	{
		// Mission names the stage that Continue loads at frame 33, and Cheats=1 opens the
		// stage-select screen reached at frame 22.
		Trace t = Host.Run("menus/menu.scene", Prefs("Mission=stage-05a\nCheats=1\n"));
		Assert.Equal(1, t.Frame("[gui] bg | play | 0"));
		Assert.Equal(3, t.Frame("[audio] Main Camera click"));
		Assert.Equal(4, t.Frame("[gui] bg | options"));
		Assert.Equal(6, t.Frame("[audio] Main Camera click", 4));
		Assert.Equal(7, t.Frame("[gui] bg | share"));
		Assert.Equal(10, t.Frame("[gui] bg | quit"));
		// Each return to the play screen is searched from the frame of the screen just left,
		// because the first play line is already at frame 1.
		Assert.Equal(13, t.Frame("[gui] bg | play", 10));
		Assert.Equal(16, t.Frame("[gui] bg | stats"));
		Assert.Equal(19, t.Frame("[gui] bg | play", 16));
		Assert.Equal(22, t.Frame("[gui] bg | ss1"));
		Assert.Equal(25, t.Frame("[gui] bg | play", 22));
		Assert.Equal(27, t.Frame("[gui] 1"));               // Escape: the menu goes, time runs
		Assert.Equal(30, t.Frame("[gui] bg | play | 0", 28));   // Escape: the menu is back, time stops
		Assert.Equal(33, t.Frame("[load] stage-05a"));
	}

	[Fact]
	public void OptionsMuteStepMouseModeToggleSubtitlesAndComeBackAfterARestart()
	{
		// Both runs share this file, so the second run starts from what the first one stored.
		string prefs = Prefs("");
		Trace t = Host.Run("menus/options.scene", prefs);
		Assert.Equal(3, t.Frame("[audio] Main Camera click"));
		Assert.Equal(5, t.Frame("[log] Sfx Off"));
		// A result of -1 means there is no audio line at all from frame 5 to the end of the run.
		Assert.Equal(-1, t.Frame("[audio]", 5));           // muted
		Assert.Equal(10, t.Frame("bx=628"));                // mouse mode 1
		Assert.Equal(12, t.Frame("bx=705"));                // mouse mode 2
		Assert.Equal(13, t.Frame("[log] Subtitles Off"));
		Assert.Equal(17, t.Frame("[quit]"));
		string stored = File.ReadAllText(prefs);
		Assert.Contains("GameSFX=0", stored);
		Assert.Contains("MouseMode=2", stored);
		Assert.Contains("Subtitles=0", stored);

		t = Host.Run("menus/options.scene", prefs);
		// The stored GameSFX=0 carries over into this run: Sfx On comes at frame 5, and the first
		// audio line comes two frames after it.
		Assert.Equal(7, t.Frame("[audio]"));                 // muted until sound is on again
		Assert.Equal(5, t.Frame("[log] Sfx On"));
		Assert.Equal(7, t.Frame("[audio] Main Camera click"));
		Assert.Equal(10, t.Frame("bx=547"));                // 2 steps on to 0
		Assert.Equal(13, t.Frame("[log] Subtitles on"));
	}

	[Fact]
	public void ShareOpensEachLinkQuitNoReturnsAndYesSavesAndQuits()
	{
		string prefs = Prefs("");
		Trace t = Host.Run("menus/share.scene", prefs);
		Assert.Equal(6, t.Count("[url] "));
		Assert.Equal(2, t.Frame("[url] http://www.twitter.com/ExampleStudio"));
		Assert.Equal(8, t.Frame("[url] https://play.google.com/store/apps/details?id=com.example.tether3d"));
		Assert.Equal(11, t.Frame("[gui] bg | quit"));
		Assert.Equal(13, t.Frame("[gui] bg | play"));
		Assert.Equal(16, t.Frame("[quit]"));
		Assert.Contains("GameSFX=1", File.ReadAllText(prefs));
	}

	[Fact]
	public void CheatScreensLoadTheChosenStageAndNewGameResetsProgress()
	{
		Trace t = Host.Run("menus/stages.scene", Prefs("Cheats=1\n"));
		Assert.Equal(4, t.Frame("[gui] bg | ss1"));
		Assert.Equal(6, t.Frame("[gui] bg | ss2"));
		Assert.Equal(8, t.Frame("[gui] bg | ss3"));
		// Searching from frame 8 skips the ss2 line at frame 6, so this match is ss3 stepping back
		// to ss2.
		Assert.Equal(10, t.Frame("[gui] bg | ss2", 8));
		Assert.Equal(11, t.Frame("[load] stage-04d"));
		Assert.Equal(5, Host.Run("menus/stages-exit.scene", Prefs("Cheats=1\n")).Frame("[load] stage-01-exit-cutscene"));

		t = death.Value;
		// The chain's later screens are checked by their offset from this load frame. With the
		// death test's numbers the load is at 70, so the new-game prompt is expected at 78.
		int menu = t.Frame("[load] main-menu");
		Assert.Equal(menu + 8, t.Frame("[gui] bg | skull | ARE YOU SURE YOU WANT TO START A NEW GAME?"));
		Assert.Equal(menu + 9, t.Frame("[load] stage-001-opening"));
		// One frame after the opening stage loads, the stats read zero time and zero counts, where
		// before the new game they showed 0:01 and one death.
		Assert.Equal(menu + 10, t.Frame("[gui] bg | stats | 0:00 | Good Ending | 0 | 0 | 0"));
	}

	[Fact]
	public void StageSelectStaysShutWithoutCheats()
	{
		// With no prefs path given, Host.Run makes a fresh empty file. Cheats is therefore unset,
		// and only one gui line may appear.
		Trace t = Host.Run("menus/stages.scene");
		Assert.Equal(1, t.Count("[gui]"));
		Assert.False(t.Has("[load]"));
	}

	[Fact]
	public void StatsScreenShowsTimeEndingDeathsKillsAndHeadShots()
	{
		Trace t = death.Value;
		int menu = t.Frame("[load] main-menu");
		Assert.Equal(menu + 4, t.Frame("[gui] bg | stats | 0:01 | Good Ending | 1 | 0 | 0"));
		// fifteen seconds played and five paused
		Assert.Equal(1016, Host.Run("menus/stats.scene").Frame("[gui] bg | stats | 0:15 | Good Ending | 0 | 0 | 0"));
	}

	[Fact]
	public void DeathScreenShowsTheMessageAndItsQuitLoadsTheMainMenu()
	{
		Trace t = death.Value;
		Assert.Equal(1, t.Frame("[audio] Player scream"));
		Assert.Equal(52, t.Frame("[gui] bg | skull | You've Been Killed"));
		Assert.Equal(70, t.Frame("[load] main-menu"));
		Assert.Equal(71, t.Frame("[gui] bg | play"));
	}

	[Fact]
	public void PasswordGateOpensOnlyForThePasswordTheCodeChecks()
	{
		Trace t = Host.Run("menus/password.scene");
		Assert.Equal(4, t.Count("[log] Play Button Pressed"));
		// The first load line of any kind is at frame 20 and it is the intro, so no press before
		// frame 20 loaded anything.
		Assert.Equal(20, t.Frame("[load] "));
		Assert.Equal(20, t.Frame("[load] intro"));
	}

	[Fact]
	public void LevelRecapContinueShowsTheInterstitialAndLoadsTheNextMission()
	{
		Trace t = Host.Run("menus/recap.scene");
		Assert.Equal(1, t.Frame("[gui] recap | Chapter 3 |"));
		Assert.Equal(90, t.Frame("[audio] Recap click"));
		Assert.Equal(170, t.Frame("[ad] show interstitial"));
		Assert.Equal(170, t.Frame("[load] stage-03a"));
	}

	[Fact]
	public void LevelRecapWatchAdWithNoVideoShowsTheInternalAdThenArmsUnlimitedAmmo()
	{
		Trace t = Host.Run("menus/recap-ad.scene");
		Assert.Equal(90, t.Frame("[ad] no video ad"));
		Assert.Equal(90, t.Frame("| ad1"));
		Assert.Equal(240, t.Frame("[load] stage-03a"));
		Assert.Equal(241, t.Frame("[gui] clip | mg | 1 | UNLIMITED"));
	}

	[Fact]
	public void EndingCreditsScrollAndUnlockTheCheatScreens()
	{
		string prefs = Prefs("");
		Trace t = Host.Run("menus/credits.scene", prefs);
		// each line fades in at the bottom of the screen, one after the other
		Assert.Equal(49, t.Frame("[gui]"));
		// Contains on the line array needs a whole-line match, so at frame 49 the gui line holds
		// only this title.
		Assert.Contains("49 [gui] TETHER 3D", t.Lines);
		Assert.Equal(109, t.Frame("[gui] TETHER 3D | a game by"));
		// The trailing space keeps longer numbers that begin the same way, such as 639.55, from
		// matching.
		Assert.Equal(2, t.Frame("off=639.5 "));
		Assert.Equal(51, t.Frame("off=615 "));
		Assert.Contains("Cheats=1", File.ReadAllText(prefs));
		// The same prefs file now opens the stage select at frame 4, just as a seeded Cheats=1
		// does in the cheat-screen test.
		Assert.Equal(4, Host.Run("menus/stages.scene", prefs).Frame("[gui] bg | ss1"));
	}

	[Fact]
	public void StressTestPoorAverageOffersResetThenQuitOrPlay()
	{
		Trace t = Host.Run("menus/stress.scene");
		Assert.Equal(25, t.Frame("Frame Per Second: 50.00"));
		Assert.Equal(151, t.Frame("Your Averaged FPS was: 16.67 | RESET STRESS TEST"));
		Assert.Equal(190, t.Frame("[load] stress"));
		Assert.Equal(341, t.Frame("Your Averaged FPS was still: 16.67 | QUIT GAME | PLAY TETHER3D"));
		Assert.Equal(370, t.Frame("[load] stage-001-opening"));
	}

	[Fact]
	public void StressTestGoodAverageStartsTheGame()
	{
		Trace t = Host.Run("menus/stress-good.scene");
		Assert.Equal(351, t.Frame("[load] stage-001-opening"));
		Assert.False(t.Has("RESET STRESS TEST"));
	}

	[Fact]
	public void ReadoutsRunPrefsAreSavedAndTheAdLoaderIsKept()
	{
		string prefs = Prefs("");
		Trace t = Host.Run("menus/readouts.scene", prefs);
		Assert.Equal(2, t.Frame("[gui] 0.98 |"));                       // bullet time sets in
		Assert.Equal(26, t.Frame("[gui] 0.5 |"));                       // over its transition time, 0.5 s
		Assert.Equal(10, t.Frame("| 300 X 440 Y  | Current CheckPoint: 0 |"));
		Assert.Equal(1, t.Frame("minutes:00  seconds:00"));
		Assert.False(t.Has("seconds:01"));                             // under a second of slowed time: whole seconds only
		Assert.Contains("Mission=stage-001-opening", File.ReadAllText(prefs));
		Assert.Equal(72, t.Frame("[load] intro"));
		Assert.Equal(73, t.Frame("[show] Ads pos="));
	}
}
