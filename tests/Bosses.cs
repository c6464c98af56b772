using System.Linq;
using Xunit;

// The bosses (J41-J45). Each scene's shots are PBullet bodies that reach their target in the frame
// their name gives (s170 in frame 170); some are timed to land where the boss's code must ignore them.
public class Bosses
{
	/// <summary>
	/// Every trace line starts with its frame number and a space; a line without one makes
	/// int.Parse throw. Frames come back in trace order, so the array asserts check order as well
	/// as values.
	/// </summary>
	static int[] Frames(Trace t, string text)
	{
		return t.Lines.Where(l => l.Contains(text)).Select(l => int.Parse(l.Substring(0, l.IndexOf(' ')))).ToArray();
	}

	// Each hit must fall within 'window' frames after the latest opening (a stomp, a peek) before it.
	static void EachWithin(Trace t, string hit, string opening, int window)
	{
		int[] opens = Frames(t, opening);
		foreach (int h in Frames(t, hit))
		{
			// A hit before any opening is measured from -1000, so h - o far exceeds any small
			// window and the assert fails. For example, a hit at 100 gives 1100.
			int o = opens.Where(f => f <= h).DefaultIfEmpty(-1000).Max();
			// Both bounds are inclusive: a hit in the frame of its opening passes, and one
			// 'window' + 1 frames later fails.
			Assert.InRange(h - o, 0, window);
		}
	}

	[Fact]
	public void DropshipLosesGunsCoreRocketsAndCoreThenTheCutsceneLoads()
	{
		Trace t = Host.Run("bosses/dropship.scene");
		Assert.Equal(5, t.Frame("[audio] DropShip fly-in"));
		int guns = t.Frame("[audio] Gun2 boom"), core = t.Frame("[render] Core on");
		Assert.True(t.Frame("[audio] Gun1 boom") < guns && guns < core);
		Assert.Equal(170, t.Frame("[log] Drop Ship HiT"));
		// Searching from the rockets' frame skips the first core opening and finds the one after
		// them.
		int rockets = t.Frame("[render] Rocket1 on"), core2 = t.Frame("[render] Core on", rockets);
		Assert.True(rockets > 170 && t.Frame("[audio] Rocket2 boom") < core2);
		// the core shots while it is shut (frames 140 and 430) do not count
		Assert.Equal(new[] { 170, 485 }, Frames(t, "[log] Drop Ship HiT"));
		int death = t.Frame("[audio] DropShip hurt");
		Assert.True(death > 485 && t.Frame("[audio] DropShip clear") > death);
		// The load must be the trace's last line, so nothing may be logged after it.
		Assert.EndsWith("[load] Stage-02-cutscene-003 (no scene)", t.Lines.Last());
	}

	[Fact]
	public void CadaverQueenIsHurtOnlyInStompsAndSixHitsMoveTheRailOn()
	{
		Trace t = Host.Run("bosses/queen.scene");
		int door = t.Frame("[anim] Door stage7-door-open"), roar = t.Frame("[audio] CQ roar");
		Assert.True(door > 0 && roar > door);
		Assert.Equal(160, t.Frame("[show] Actors pos=(55.00, -55.00, 55.00)"));
		Assert.True(t.Frame("[audio] CQ spew") > roar && t.Frame("[audio] CQ sting") > t.Frame("[audio] CQ spew"));
		// the shots in the spit, the sting and the stomp's first 0.3 s (285, 390, 480) do not count
		Assert.Equal(502, t.Frame("[audio] CQ hurt"));
		Assert.Equal(6, t.Count("[audio] CQ hurt"));
		// Each hurt must come within fifty frames of a stomp. A hurt before the first stomp fails
		// through the -1000 default.
		EachWithin(t, "[audio] CQ hurt", "[audio] CQ stomp", 50);
		int clear = t.Frame("[audio] CQ clear");
		Assert.True(clear > t.Frame("[audio] CQ death") && t.Frame("[log] WayPointz") > clear);
		Assert.Contains("stopwaypoint=\"cq-z\"", t.Lines.Last());
	}

	[Fact]
	public void XtermaIsHitOnlyWhilePeekingAndFourHitsGibHimThenTheRecapLoads()
	{
		Trace t = Host.Run("bosses/xterma.scene");
		Assert.True(t.Frame("[anim] Xterma crouchdown") < t.Frame("[anim] Xterma shoot_gun"));
		// the shots while he shoots (200, 430) do not count
		Assert.Equal(new[] { 300, 550, 690, 830 }, Frames(t, "Xterma! HIT!"));
		EachWithin(t, "Xterma! HIT!", "[anim] Xterma peek", 50);
		Assert.Equal(830, t.Frame("[audio] Gib splat"));
		Assert.True(t.Frame("[audio] Xterma clear") > 830);
		Assert.EndsWith("[load] stage_recap (no scene)", t.Lines.Last());
	}

	[Fact]
	public void XtermaOfLevel8WaitsForTheTriggerAndHisDeathFreesTheRailsLookAt()
	{
		Trace t = Host.Run("bosses/xterma8.scene");
		Assert.True(t.Frame("[anim] Xterma peek") > 50);
		Assert.Equal(5, t.Count("Xterma! HIT!"));
		// First throws when no [show] line starts at frame 300, so a missing line fails the test.
		Assert.Contains("BypassLookAt=true BypassLookPoint=Xterma", t.Lines.First(l => l.StartsWith("300 [show]")));
		Assert.Equal(549, t.Frame("[audio] Gib splat"));
		Assert.Contains("BypassLookAt=false", t.Lines.First(l => l.StartsWith("600 [show]")));
		Assert.False(t.Has("[load]"));
		// Searching from 610 skips the hits before his death at 549.
		Assert.Equal(700, t.Frame("Xterma! HIT!", 610));   // brought back by his trigger, he can be hit again
	}

	[Fact]
	public void CommanderCountsDownTauntsAttacksAndHisDeathLoadsTheCutscene()
	{
		Trace t = Host.Run("bosses/commander.scene");
		Assert.Equal(1, t.Frame("[gui] TouchDown in: 04:10"));
		int taunt = t.Frame("[anim] Commander taunt01");
		Assert.Equal(taunt + 1, t.Frame("[gui] You will never reach the surface!"));
		Assert.True(t.Frame("[audio] Main Camera four-minutes") > taunt);
		Assert.True(t.Has("[anim] Commander oc_crouched_blind") && t.Has("[anim] Relic idle0"));
		Assert.Contains("gunActive=true", t.Lines.First(l => l.StartsWith("1440 [show] Main Camera")));
		// the shot while he is in cover (1200) does not count
		Assert.Equal(new[] { 320, 691, 1012, 1735, 1956, 2177 }, Frames(t, "[anim] Commander hit_without_girl"));
		Assert.True(t.Frame("[audio] Commander clear") > t.Frame("[anim] Commander death"));
		Assert.EndsWith("[load] Stage-08-cutscene-002 (no scene)", t.Lines.Last());
	}

	[Fact]
	public void ShootingTheCommandersGirlEndsTheGame()
	{
		Trace t = Host.Run("bosses/girl.scene");
		Assert.Equal(100, t.Frame("[anim] Commander death_girl"));
		Assert.Equal(151, t.Frame("[audio] Player player-death"));
		Assert.True(t.Frame("[gui] skull | You shot the girl!") > 151);
		// Has matches anywhere in a line, so any line holding hit_without_girl fails this.
		Assert.False(t.Has("hit_without_girl") || t.Has("[load]"));
	}

	[Fact]
	public void TrackersFallAfterTwoHitsEachAndTheBloodCellHurtsThePlayer()
	{
		Trace t = Host.Run("bosses/trackers.scene");
		Assert.Equal(35, t.Frame("[audio] Cell burst"));
		Assert.Equal(35, t.Frame("[audio] Player ouch"));
		for (int n = 1; n <= 8; n++)
		{
			Assert.Equal(2, t.Count("[audio] N" + n + " ping"));
			// Frame gives the first ping only, so this orders the pop after the first one. A
			// missing pop gives -1 and fails.
			Assert.True(t.Frame("[audio] N" + n + " pop") > t.Frame("[audio] N" + n + " ping"));
		}
		Assert.Equal(265, t.Frame("[audio] N8 pop"));
		Assert.EndsWith("[load] Stage-07a-cutscene-002 (no scene)", t.Lines.Last());
	}
}
