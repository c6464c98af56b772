/*
 * Runs the crowd scenes through Host.Run and checks their trace lines mostly by order, through
 * InOrder, rather than by exact frame. InOrder chains Trace.Frame searches, each starting at the
 * frame the last one found, so a test fails if any expected event is missing or comes before the
 * one listed ahead of it. Exact frames are pinned only where a delay matters: the clone's first
 * spawn at 155 and its respawn strafe at 556, and the dragonfly mesh hiding 50 frames after its
 * death.
 */
using Xunit;

// Issue 8, second half: commander clones, bike cop, fire spitter, lamps and dragonflies, workers, feeders.
public class Crowd
{
	// Asserts that each text shows in the trace, each at or after the one before; gives the last frame.
	static int InOrder(Trace t, params string[] texts)
	{
		// Starting at 0 lets the first text match any line in the trace.
		int at = 0;
		foreach (string text in texts)
		{
			// The next search starts at the frame just found, not the one after it, so two texts
			// logged in the same frame still count as in order.
			at = t.Frame(text, at);
			// A negative frame means the text was not found at or after at, and t is added to the
			// message so the run can be read.
			Assert.True(at >= 0, "missing in order: " + text + "\n" + t);
		}
		return at;
	}

	[Fact]
	public void CommanderClonesSpawnTakeCoverFireAndRespawnAfterAShotGibsThem()
	{
		Trace t = Host.Run("crowd/clones.scene");
		Assert.Equal(155, t.Frame("Commander AI Clone Spawned"));
		int gibbed = InOrder(t, "[anim] Clone strafe", "[anim] Clone tc_centered", "[anim] Clone shooting_standing",
			"[audio] Clone mg", "[audio] Gib splat");
		// gibbed is the frame of the Gib splat, the last text InOrder matched, so the death notice
		// is searched only from there on.
		Assert.True(t.Frame("State IsDead fired off", gibbed) > 0);
		Assert.True(t.Frame("Commander AI Clone Spawned", gibbed) > gibbed);
		// paused and resumed before its spawn (2, 3) and while dead (520, 521), it waits for its spawn
		Assert.False(t.Has("[exception]"));
		Assert.Equal(556, t.Frame("[anim] Clone strafe", gibbed));
	}

	[Fact]
	public void BikeCopFiresInRangeTakesTwoShotsToKillAndHisCarStops()
	{
		Trace t = Host.Run("crowd/bike.scene");
		Assert.Equal(1, t.Frame("[audio] Trigger siren"));
		// hurt is the frame of "[audio] Bike hurt", which must follow the first hit, so the next
		// check makes the death sound come strictly later: one shot only hurts him.
		int hurt = InOrder(t, "[anim] Bike shooting", "[audio] Bike mg", "[anim] Bike hit", "[render] Smoke on", "[audio] Bike hurt");
		Assert.True(t.Frame("[audio] Bike dead") > hurt);
		InOrder(t, "[anim] Bike death01", "[audio] Bike dead", "[show] Car");
		Assert.True(t.Has("SpeedBoost=2 MoveMe=false"));
		// The stats line reads time, ending, deaths, kills, head shots, so this asks for exactly
		// one kill.
		Assert.True(t.Has(" | Good Ending | 0 | 1 | 0"));
	}

	[Fact]
	public void FireSpitterSpitsGooTakesTwoHitboxesToGibAndTheRailMovesOn()
	{
		Trace t = Host.Run("crowd/spitter.scene");
		InOrder(t, "[anim] Spitter spitloop", "[audio] Spitter spit", "[show] GooBall1 pos=(0.00, -50.00, 0.00)");
		InOrder(t, "[audio] Spitter hurt", "[render] Body off", "[audio] Spitter death", "[particles] Burst",
			"[render] Model off", "[render] GibHead on", "Checkpoint Set To 2", "[show] Dolly");
		// A single hurt sound means the first hitbox only hurts and the second brings the gib
		// chain listed above.
		Assert.Equal(1, t.Count("[audio] Spitter hurt"));
		Assert.True(t.Has("stopwaypoint=\"002\""));
		Assert.True(t.Has("[show] GibHead pos=(0.00, 2.00, 6.00)"));   // reset: the fallen head is back on its body
	}

	[Fact]
	public void FlyingLampTakesOffNearTheCameraAndBreaksDragonflyFallsWhenShot()
	{
		Trace t = Host.Run("crowd/lamps.scene");
		InOrder(t, "[anim] Lamp takeoff", "[anim] Lamp fly", "[render] LampMesh off", "[audio] Lamp glass", "[render] Shard on");
		int hit = InOrder(t, "[anim] Fly flyloop", "[audio] FlyBox squish", "[anim] Fly death");
		// hit is the frame of "[anim] Fly death"; with hit at 300, the mesh must go off at exactly
		// 350.
		Assert.Equal(hit + 50, t.Frame("[render] FlyMesh off"));
	}

	[Fact]
	public void WorkersRunDieOrDuckWhenShotAndBystandersSpawnAndFall()
	{
		Trace t = Host.Run("crowd/workers.scene");
		InOrder(t, "[anim] Miner1 running", "[audio] Miner1 argh", "[anim] Miner1 death", "Mine Worker is Dead fired off");
		// The count has no "[audio]" prefix, so any line naming this sound counts, and one shot
		// must give one cry.
		Assert.Equal(1, t.Count("Miner1 argh"));
		InOrder(t, "[anim] Miner2 running", "[audio] Miner2 ohno", "[anim] Miner2 duck", "[anim] Miner2 duck_recover");
		InOrder(t, "[anim] Feeder eating", "[anim] Miner3 death_bycadaver");
		InOrder(t, "[anim] Npc wave", "[anim] Npc fall", "[show] Npc pos=(50.00, 0.00, -90.00)");
	}

	[Fact]
	public void CadaversWalkAndNymphsRunFromTheirSpawnersAndDieWhenShot()
	{
		Trace t = Host.Run("crowd/feeders.scene");
		InOrder(t, "[anim] Cad1 walk", "[anim] Cad1 eating", "[anim] Cad1 death01", "[audio] Cad1 growl");
		InOrder(t, "[anim] Nymph1 cn_idle", "[audio] Nymph1 shriek", "[anim] Nymph1 cn_death01", "State IsDead fired off");
		InOrder(t, "[render] Nymph2Mesh off", "[render] Nymph2Mesh on", "[anim] Nymph2 escape");
	}
}
