/*
 * Runs cutscene, level-end, subtitle, ambience, area and title scenes, then checks exact frames in
 * the trace as well as the state written on [show] lines. At picks out one object's [show] line at
 * a given frame, so a test can read positions, disabled components and field values partway
 * through a run. One test writes a preferences file to a temp path and passes it to Host.Run as a
 * second argument.
 */
using System.IO;
using System.Linq;
using Xunit;

// Cutscenes (J56), level ends (J57), subtitles (J58), ambience (J59), area render switches (J60)
// and the title screen's explosions (J61).
public class Cutscenes
{
	// The [show] line of the object at that frame.
	static string At(Trace t, int frame, string name)
	{
		// The " pos=" suffix makes the name match whole, so At(t, 60, "Player") takes only "60
		// [show] Player pos=...". If no such line exists, First throws and the test fails.
		return t.Lines.First(l => l.StartsWith(frame + " [show] " + name + " pos="));
	}

	[Fact]
	public void ActionCutsceneFiresOnItsTriggerAndHandsTheViewBack()
	{
		Trace t = Host.Run("cutscenes/action.scene");
		Assert.Equal(21, t.Frame("[anim] Actors cutscene"));
		Assert.Equal(21, t.Frame("[anim] CutCam camera-pan"));
		Assert.Equal(21, t.Frame("[audio] Main Camera briefing"));
		// Frame 60 falls inside the cutscene, which starts at 21 and lasts until the walk-off at
		// 122; frame 200 comes after the view is handed back.
		string during = At(t, 60, "Main Camera"), after = At(t, 200, "Main Camera");
		Assert.Contains("pos=(5.00, 2.00, 0.00)", during);
		Assert.Contains("gunActive=false", during);
		Assert.Contains("playerHitBox(disabled)", At(t, 60, "Player"));
		Assert.Equal(122, t.Frame("[anim] Actors walk-off"));
		Assert.Contains("pos=(0.00, 1.00, 0.00)", after);
		Assert.Contains("gunActive=true", after);
		Assert.Contains("ActionCutscene(disabled)", after);
		Assert.Contains("| playerHitBox pobj=null invincible=true", At(t, 200, "Player"));
	}

	[Fact]
	public void LastCutsceneGoesOnToTheGoodEndingWithItsLines()
	{
		Trace t = Host.Run("cutscenes/ending.scene");
		Assert.Equal(51, t.Frame("[anim] Actors meet"));
		Assert.Equal(51, t.Frame("[gui] black | We made it."));
		// With no category prefix, any trace line holding the subtitle text matches.
		Assert.Equal(102, t.Frame("She is safe now."));
		Assert.Equal(103, t.Frame("[anim] Actors escape"));
		Assert.Equal(103, t.Frame("[anim] CutCam cam-escape"));
		Assert.Equal(103, t.Frame("[audio] Main Camera good-talk"));
		// Has matches substrings, so the bare word "fall" rules out any bad-ending animation or
		// line on this path.
		Assert.False(t.Has("fall") || t.Has("Not everyone did."));
		Assert.Equal(204, t.Frame("[load] good-end"));
	}

	[Fact]
	public void CutsceneThatLoadsNoLevelStaysOnItsLastScene()
	{
		Trace t = Host.Run("cutscenes/jump.scene");
		Assert.Equal(103, t.Frame("[anim] Actors part"));
		Assert.Equal(103, t.Frame("[audio] Main Camera reply"));
		Assert.False(t.Has("[exception]"));
	}

	[Fact]
	public void ProbeRunningOutGivesTheBadEndingScenesAndLines()
	{
		Trace t = Host.Run("cutscenes/probe-out.scene");
		// The bad path runs in steps of about 51 frames: load at 151, meet at 202, line at 253
		// with its animation and talk one frame later at 254, the next line at 304, load at 355.
		Assert.Equal(151, t.Frame("[load] ending"));
		Assert.Equal(202, t.Frame("[anim] Actors meet"));
		Assert.Equal(253, t.Frame("Not everyone did."));
		Assert.Equal(254, t.Frame("[anim] Actors fall"));
		Assert.Equal(254, t.Frame("[audio] Main Camera bad-talk"));
		Assert.Equal(304, t.Frame("The probe is lost."));
		Assert.False(t.Has("escape") || t.Has("She is safe now."));
		Assert.Equal(355, t.Frame("[load] bad-end"));
	}

	[Fact]
	public void ClosingCutscenePlaysFadesOutAndLoadsItsLevel()
	{
		Trace t = Host.Run("cutscenes/end-all.scene");
		Assert.Equal(1, t.Frame("[anim] Actors bow"));
		Assert.Equal(1, t.Frame("[anim] CutCam cutscene"));
		Assert.Equal(1, t.Frame("[audio] Cutscene finale"));
		// Contains on t.Lines needs a whole line to be equal, frame number included, not just to
		// hold the text.
		Assert.Contains("101 [gui] 1Seconds", t.Lines);
		Assert.Contains("153 [gui] 3Seconds | black", t.Lines);
		Assert.Equal(306, t.Frame("[load] credits"));
	}

	[Fact]
	public void InActionCutscenePlaysItsSceneWithSubtitlesThenSendsTheDollyOn()
	{
		Trace t = Host.Run("cutscenes/inaction.scene");
		Assert.Equal(90, t.Frame("[log] setting action cutscene wp to 1"));
		Assert.Equal(140, t.Frame("[render] Crate on"));
		Assert.Equal(140, t.Frame("[anim] Actors rescue"));
		Assert.Equal(140, t.Frame("[anim] CutCam cam-rescue"));
		Assert.Equal(140, t.Frame("[audio] Cut radio"));
		Assert.Contains("pos=(3.00, 0.00, 0.00)", At(t, 150, "Actors"));
		Assert.Contains("pos=(2.00, 2.00, 2.00)", At(t, 150, "Main Camera"));
		Assert.Equal(191, t.Frame("[gui] subtitle-bar | Stay down!"));
		Assert.Equal(242, t.Frame("[gui] subtitle-bar | Go, go!"));
		Assert.Contains("pos=(0.00, 0.00, 8.00)", At(t, 250, "StopDolly"));
		Assert.Equal(293, t.Frame("[log] Triggering next path point"));
		Assert.Contains("pos=(0.00, 0.00, 12.00)", At(t, 400, "StopDolly"));
		// The search starts at 300, so the Crate on line at 140 and any line before 300 are
		// skipped; the crate goes off at 393.
		Assert.Equal(393, t.Frame("[render] Crate off", 300));
	}

	[Fact]
	public void LevelEndersFadeAndLoadOrHaltTheRailForTheCutscene()
	{
		Trace t = Host.Run("cutscenes/end-fade.scene");
		// Starting at frame 50 skips any black fade line logged earlier in the run.
		Assert.Equal(90, t.Frame("[gui] black", 50));
		Assert.Equal(140, t.Frame("[load] end-car"));
		Assert.Equal(159, t.Frame("[anim] Actors drive-off"));
		Assert.Equal(159, t.Frame("[audio] Main Camera goodbye"));
		string car = At(t, 200, "Main Camera");
		// Each listed component must appear disabled on the camera's single [show] line at frame
		// 200.
		foreach (string off in new[] { "moveCarJavascript(disabled)", "MainMenu(disabled)", "PathCam(disabled)", "Gun(disabled)" })
			Assert.Contains(off, car);

		t = Host.Run("cutscenes/end-stop.scene");
		Assert.Equal(27, t.Frame("[anim] Actors salute"));
		Assert.Contains("pos=(0.00, 0.00, 2.00) rot=(0.00, 0.00, 0.00) active=true | StopAndPopPath(disabled)", At(t, 100, "StopDolly"));
		string stop = At(t, 100, "Main Camera");
		foreach (string off in new[] { "Gun(disabled)", "StopAndPopCam(disabled)", "DollyPopCam(disabled)", "MainMenu(disabled)" })
			Assert.Contains(off, stop);
	}

	[Fact]
	public void SubtitlesShowTheirLinesOnTimeAndTheCommandersWhileHeSpeaks()
	{
		Trace t = Host.Run("cutscenes/subtitles.scene");
		Assert.Contains("51 [gui] bar | Bravo team, move in. | Bravo team, move in.", t.Lines);
		Assert.Contains("102 [gui] bar | Hold the line! | Hold the line!", t.Lines);
		// At 130 the commander's line is added after the standing one; by 180 only the standing
		// line is left.
		Assert.Contains("130 [gui] bar | Hold the line! | Hold the line! | Surrender! | Surrender!", t.Lines);
		Assert.Contains("180 [gui] bar | Hold the line! | Hold the line!", t.Lines);
	}

	[Fact]
	public void SubtitlesOffInThePreferencesShowNoLines()
	{
		string prefs = Path.GetTempFileName();
		// Subtitles=0 is the only setting written, and with it the run must log no [gui] line at
		// all.
		File.WriteAllText(prefs, "Subtitles=0\n");
		Trace t = Host.Run("cutscenes/subtitles.scene", prefs);
		Assert.False(t.Has("[gui]"));
	}

	[Fact]
	public void AmbienceZonesAndLoopsChangeLightsSoundsAndObjects()
	{
		Trace t = Host.Run("cutscenes/ambience.scene");
		Assert.Contains("t=0.9 alight=ZoneLight triggered=true", At(t, 50, "ZoneLight"));
		Assert.Equal(15, t.Frame("[log] Change Color over time..."));
		Assert.Contains("currentLerpTime=0.7", At(t, 50, "ZoneAmbient"));
		Assert.Contains("Volume=0.2 triggered=true", At(t, 100, "ZoneFade"));
		Assert.Equal(36, t.Frame("[audio] Music stop"));
		Assert.Equal(36, t.Frame("[audio] Music2 play"));
		Assert.EndsWith("swapmaterial=true", At(t, 60, "Sign1"));
		Assert.EndsWith("swapmaterial=false", At(t, 60, "Sign2"));
		Assert.EndsWith("swapmaterial=false", At(t, 100, "Sign1"));
		Assert.EndsWith("swapmaterial=true", At(t, 100, "Sign2"));
		Assert.Contains("pos=(5.00, 0.00, 50.00)", At(t, 200, "Crate"));
		Assert.Equal(152, t.Frame("[render] Lamp off"));
		Assert.Contains("t=1.98", At(t, 100, "Bulb"));
		Assert.Contains("offset=-0.99", At(t, 100, "Belt"));
		Assert.Contains("result=0.996", At(t, 100, "Heart"));
		Assert.Contains("pos=(-29.08, -0.40, 10.00)", At(t, 100, "Drone"));
		Assert.Contains("rot=(0.00, 90.00, 0.00)", At(t, 100, "Sprite"));
		// Drips every 51 frames: 77, 128, 179. The frame is the text before the first space of
		// each line, and Assert.Equal compares the two sequences element by element.
		Assert.Equal(new[] { 77, 128, 179 }, t.Lines.Where(l => l.Contains("[audio] Drip drip")).Select(l => int.Parse(l.Split(' ')[0])));
		Assert.Equal(51, t.Frame("[render] Visor on"));
		// The search starts at frame 2, so lines from frames 0 and 1 are skipped.
		Assert.Equal(153, t.Frame("[render] Visor off", 2));
		Assert.Equal(51, t.Frame("[render] Bridge off"));
		Assert.Equal(101, t.Frame("[render] Bridge on"));
		Assert.Equal(101, t.Frame("[audio] Bridge hum"));
		// The search starts at 102, so the Bridge off at 51 is skipped and the second one, at 176,
		// is found.
		Assert.Equal(176, t.Frame("[render] Bridge off", 102));
	}

	[Fact]
	public void AreaSwitchesHideAtTheStartShowOnEntryAndHideLater()
	{
		Trace t = Host.Run("cutscenes/area.scene");
		Assert.Equal(101, t.Frame("[render] FarWall off"));
		Assert.Equal(101, t.Frame("[render] FarLamp off"));
		Assert.Equal(151, t.Frame("[render] FarWall on"));
		Assert.Equal(151, t.Frame("[render] FarLamp on"));
		Assert.Equal(251, t.Frame("[render] NearWall off"));
	}

	[Fact]
	public void TitleBlastZoneSetsOffItsExplosionsInTurnOnce()
	{
		Trace t = Host.Run("cutscenes/title.scene");
		Assert.Equal(132, t.Frame("[particles] Boom1"));
		Assert.Equal(142, t.Frame("[particles] Boom2"));
		Assert.Equal(152, t.Frame("[particles] Boom3"));
		// Exactly three particle lines means each of Boom1 to Boom3 fires once, 10 frames apart.
		Assert.Equal(3, t.Count("[particles]"));
	}
}
