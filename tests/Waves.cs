using System.IO;
using System.Linq;
using Xunit;

// The enemy waves (J24-J28): the trigger spawns them, they take cover and fire, shots kill them,
// and when all are dead the spawner's end follows: clear sound, the rail moves on, the checkpoint.
public class Waves
{
	// The wave's end: the clear sound once the last one is dead, the rail on to its next waypoint,
	// the checkpoint shown, and on the stats screen (Escape) the kills and head shots.
	static void Cleared(Trace t, int lastDeath, int checkPoint, string killsAndHeadShots)
	{
		// Only the first clear sound counts. It must come strictly after the last death, with the
		// rail moving on the same frame and the checkpoint text one frame later.
		int clear = t.Frame("[audio] Spawner clear");
		Assert.True(clear > lastDeath, "cleared at " + clear + ", last death at " + lastDeath);
		Assert.Equal(clear, t.Frame("[log] WayPoints"));
		Assert.Equal(clear + 1, t.Frame("Current CheckPoint: " + checkPoint));
		// The stats line is matched as a fragment: Good Ending, 0, then kills and head shots, for
		// example "2 | 1".
		Assert.True(t.Has(" | Good Ending | 0 | " + killsAndHeadShots + " | Current"));
	}

	// The scene with parts of its text changed (from, to, from, to ...), run from a file of its own.
	static Trace Changed(string scene, params string[] swaps)
	{
		// Each from-text must be present before it is replaced, so a scene edit that drops it
		// fails here instead of running the unchanged scene. Replace changes every occurrence, and
		// later pairs act on the text earlier pairs produced. An odd number of texts throws on the
		// missing to-text.
		string text = File.ReadAllText(Host.Scene(scene));
		for (int i = 0; i < swaps.Length; i += 2)
		{
			Assert.Contains(swaps[i], text);
			text = text.Replace(swaps[i], swaps[i + 1]);
		}
		// A fresh random name for each call, so no two runs write the same file.
		string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".scene");
		File.WriteAllText(file, text);
		return Host.Run(file);
	}

	[Fact]
	public void TerroristWaveTakesCoverFiresAndFallsToTheGun()
	{
		Trace t = Host.Run("waves/terrorists.scene");
		int spawn = t.Frame("[audio] Spawner spawn");
		Assert.Equal(15, spawn);
		Assert.Equal(spawn, t.Frame("[anim] T1 run"));
		Assert.True(t.Frame("[anim] T1 crouch_cnt_tc") > spawn);
		int fire = t.Frame("[audio] T2 mg");
		Assert.True(fire > spawn && t.Frame("[audio] Player ouch") > fire);
		int bang = t.Frame("[audio] Main Camera bang");
		int head = t.Frame("[anim] T1 death_headshot");
		Assert.True(head > bang && t.Frame("[audio] T1 splat") == head);
		int bang2 = t.Frame("[audio] Main Camera bang", bang + 1);
		int body = t.Frame("[anim] T2 stand_cnt_death_0");
		Assert.True(body > bang2);
		Cleared(t, body, 2, "2 | 1");

		// the wave's time limit runs out: the rail moves on to the next cover stop once, and stays there
		t = Changed("waves/terrorists.scene", "NextCheckPoint=2", "NextCheckPoint=2 totalBattlet=4",
			"object 002s parent=Rail pos=0,0,4", "object 002s parent=Rail pos=0,0,4\nobject 003c parent=Rail pos=0,0,4.5\nobject 004s parent=Rail pos=0,0,8",
			"ModelPosition=T2 ", "ModelPosition=T2 Gib=Gib ", "object T2Flash", "object Gib\ncomponent AudioSource\ncomponent Gibs gibContainer=Gib SplatSfx=splat\nobject T2Flash",
			"at 440", "at 438 show Dolly\nat 440");
		// At 438 the dolly stands at 4.5, the added cover stop, not at the stop at 8.
		Assert.Contains("pos=(0.00, 0.00, 4.50)", t.Lines.First(l => l.StartsWith("438 [show] Dolly")));
		Assert.False(t.Has("[exception]"));
	}

	[Fact]
	public void SoldierTakesTwoShotsThenTheWaveClears()
	{
		Trace t = Host.Run("waves/soldiers.scene");
		Assert.True(t.Frame("[audio] B1 mg") > t.Frame("[anim] B1 crouch_cnt_oc"));
		int bang = t.Frame("[audio] Main Camera bang");
		int hurt = t.Frame("[audio] B1 hurt");
		int bang2 = t.Frame("[audio] Main Camera bang", bang + 1);
		Assert.True(hurt > bang && hurt < bang2);
		int dead = t.Frame("[audio] B1 argh");
		// The death animation starts at the argh frame or later.
		Assert.True(dead > bang2 && t.Frame("[anim] B1 stand_cnt_death_0") > dead - 1);
		Cleared(t, dead, 3, "1 | 0");
	}

	[Fact]
	public void TetheredWaveEndsAtItsTimeLimitWithoutTheClearSound()
	{
		Trace t = Host.Run("waves/tether.scene");
		int shot = t.Frame("[audio] B1 argh");
		Assert.True(shot > t.Frame("[audio] Spawner spawn"));
		Assert.True(t.Frame("[audio] Player ouch") > t.Frame("[audio] B2 mg"));
		int limit = t.Frame("[audio] Gib splat");
		Assert.True(limit > shot);
		Assert.Equal(limit, t.Frame("[log] WayPoints"));
		Assert.Equal(limit + 1, t.Frame("Current CheckPoint: 4"));
		Assert.False(t.Has("Spawner clear"));

		// one soldier in the wave, shot and laid down just before the time limit: the limit ends the
		// wave and none comes back after it
		t = Changed("waves/tether.scene", "totalBattlet=6", "totalBattlet=4",
			"DynamicEnemy2=B1;B2 dynamicCoverPoints2=B1Cover;B2Cover dynamicSpawnPoints2=P1;P2",
			"DynamicEnemy2=B1 dynamicCoverPoints2=B1Cover dynamicSpawnPoints2=P1");
		limit = t.Frame("[log] WayPoints");
		Assert.True(limit > t.Frame("[log] Im Dead") && limit > 0);
		// -1 means no B1 run line at or after the frame the wave ended.
		Assert.Equal(-1, t.Frame("[anim] B1 run", limit));

		// the rail passes the trigger, turns and comes back into it during the spawn delay: one spawn
		t = Changed("waves/tether.scene", "001c parent=Rail pos=0,0,2\nobject 002s parent=Rail pos=0,0,4",
			"001 parent=Rail pos=0,0,4\nobject 002c parent=Rail pos=0,0,2", "NextCheckPoint=4", "NextCheckPoint=4 DelayStaticSpawnsBy=2");
		// The rail enters the trigger twice, yet there is only one spawn and one run.
		Assert.Equal(115, t.Frame("[audio] Spawner spawn"));
		Assert.Equal(1, t.Count("[audio] Spawner spawn"));
		Assert.Equal(1, t.Count("[anim] B1 run"));
	}

	[Fact]
	public void MockBattleSurvivorTurnsOnThePlayer()
	{
		Trace t = Host.Run("waves/mock.scene");
		Assert.True(t.Frame("[audio] C1 hiss") > t.Frame("[audio] S1 mg"));
		Assert.True(t.Frame("[audio] S1 hurt") > t.Frame("[audio] C1 spit"));
		int cadaver = t.Frame("[audio] C1 shriek");
		int ouch = t.Frame("[audio] Player ouch");
		Assert.True(cadaver > 0 && ouch > cadaver && t.Frame("[audio] S1 mg", cadaver) < ouch);
		int dead = t.Frame("[audio] S1 argh");
		Assert.True(dead > t.Frame("[audio] Main Camera bang"));
		Cleared(t, dead, 5, "2 | 0");
	}

	[Fact]
	public void RemoteBotsBlowUpAtAHeadShotAndFallAtTheFourthBodyShot()
	{
		Trace t = Host.Run("waves/bots.scene");
		Assert.True(t.Frame("[audio] Player ouch") > t.Frame("[audio] R1 mg"));
		int bang = t.Frame("[audio] Main Camera bang");
		int gibs = t.Frame("[audio] Gib splat");
		Assert.True(gibs > bang && t.Frame("[anim] R1 death1") == gibs);
		// The frame is the number before the first space of each line.
		int[] clanks = t.Lines.Where(l => l.Contains("[audio] R2 clank")).Select(l => int.Parse(l.Split(' ')[0])).ToArray();
		Assert.Equal(4, clanks.Length);
		int last = t.Frame("[log] remote bot DIE()");
		// The fourth clank falls on the death log's frame, and the death animation follows one
		// frame later.
		Assert.Equal(clanks[3], last);
		Assert.Equal(last + 1, t.Frame("[anim] R2 death1"));
		Cleared(t, last, 6, "2 | 0");

		// R2 as the wave's static bot: it is sent in too, and falls the same way
		t = Changed("waves/bots.scene", "totalStatic=0 totalDynamic=2 StaticEnemy= StaticSpawns=None",
			"totalStatic=1 totalDynamic=1 StaticEnemy=R2 StaticSpawns=DSpawns StaticPoints=R2Cover",
			"DynamicEnemy=R1;R2 DynamicPoints=R1Cover;R2Cover", "DynamicEnemy=R1 DynamicPoints=R1Cover");
		// As the static bot, R2 goes to its cover on the spawn frame itself.
		Assert.Equal(t.Frame("[audio] Spawner spawn"), t.Frame("[anim] R2 cnt_ic"));
		Assert.Equal(4, t.Count("[audio] R2 clank"));
		last = t.Frame("[log] remote bot DIE()");
		Assert.Equal(last + 1, t.Frame("[anim] R2 death1"));
		Cleared(t, last, 6, "2 | 0");
	}

	[Fact]
	public void CadaverSwarmAttacksAndIsShotDown()
	{
		Trace t = Host.Run("waves/swarm.scene");
		Assert.True(t.Frame("[anim] K1 sting") > 0);
		Assert.False(t.Has("Something is in front"));   // nothing stands before K2 in its outer ring
		Assert.True(t.Frame("[audio] Player ouch") > t.Frame("[audio] K2 spit"));
		int bang = t.Frame("[audio] Main Camera bang");
		int gibs = t.Frame("[audio] Gib splat");
		Assert.True(gibs > bang && t.Frame("[log] Enemy Hit Registered") == gibs);
		Assert.Equal(2, t.Count("[audio] K2 hiss"));
		int dead = t.Frame("[audio] K2 shriek");
		// The search starts 60 frames past the gibs, so it finds the second hiss, and the shriek
		// must follow it.
		Assert.True(dead > t.Frame("[audio] K2 hiss", gibs + 60));
		Cleared(t, dead, 7, "2 | 0");
	}
}
