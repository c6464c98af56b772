using Xunit;

// Issue 8, first half: xBees, cadaver nymphs, terrorist runners, pop-up, stationary and turret soldiers,
// laser cleaners. Each scene wakes the enemy as its code does, lets it fire, and shoots it with a
// PBullet body; the kill count is read off the pause menu's stats screen.
public class Creatures
{
	// The stats screen's labels: time, ending, deaths, kills, head shots.
	static string Kills(int n) { return " | Good Ending | 0 | " + n + " | 0"; }

	[Fact]
	public void XBeeHatchesFliesAttacksAndAShotExplodesItIntoACountedKill()
	{
		Trace t = Host.Run("creatures/xbees.scene");
		int hatch = t.Frame("[audio] Bee hatch");
		Assert.Equal(26, t.Frame("[log] triggered Nymph Spawn"));
		Assert.Equal(26, hatch);
		// Each step is searched from the frame of the one before, so a fly or attack line logged
		// before hatching is not taken.
		int fly = t.Frame("[anim] Bee fly", hatch);
		int attack = t.Frame("[anim] Bee flyattack", fly);
		int fire = t.Frame("[audio] Bee mg", attack);
		Assert.True(fly > hatch && attack > fly && fire > attack);
		// Frame gives -1 when no flash follows the shot, which fails this check.
		Assert.True(t.Frame("[render] Flash on", fire) > 0);
		Assert.Equal(247, t.Frame("[audio] Gib splat"));
		Assert.Equal(248, t.Frame("[render] BeeModel off"));
		// Kills matches a substring, so the time field before it can hold anything.
		Assert.Equal(270, t.Frame(Kills(1)));
	}

	[Fact]
	public void NymphHatchesAttacksAndDiesOnlyToAShotAfterHatching()
	{
		Trace t = Host.Run("creatures/nymphs.scene");
		Assert.Equal(26, t.Frame("[anim] Nymph cn_liftoff"));
		Assert.True(t.Frame("[anim] Nymph cn_attack") > 77);
		// The bullet that reaches it while it hatches (about frame 60) does nothing.
		Assert.Equal(1, t.Count("[audio] Nymph die"));
		Assert.Equal(247, t.Frame("[audio] Nymph die"));
		Assert.Equal(247, t.Frame("[render] Shadow off"));
		Assert.Equal(247, t.Frame("[anim] Nymph cn_death01"));
		Assert.Equal(298, t.Frame("[render] NymphModel off"));
		Assert.Equal(305, t.Frame(Kills(1)));
	}

	[Fact]
	public void RunnersRunToCoverFireDieToHeadAndTorsoShotsUntilTheSpawnerIsSpent()
	{
		Trace t = Host.Run("creatures/runners.scene");
		Assert.Equal(51, t.Frame("[log] Respawned"));
		Assert.Equal(52, t.Frame("[anim] T1 run"));
		Assert.Equal(130, t.Frame("[anim] T1 standing_to_crouched_cnt"));
		Assert.Equal(150, t.Frame("[audio] T1 hit"));             // head shot
		Assert.Equal(150, t.Frame("[anim] T1 standing_death_0"));
		// Searched from 151 to find the second respawn, after the head-shot death at 150.
		Assert.Equal(301, t.Frame("[log] Respawned", 151));
		Assert.Equal(581, t.Frame("[anim] T1 standing_shoot_cnt"));
		Assert.Equal(606, t.Frame("[audio] T1 mg"));
		Assert.Equal(640, t.Frame("[audio] T1 hit", 151));        // torso shot
		Assert.Equal(2, t.Count("[log] Respawned"));
		// The spawner ends with no enemies left and inactive, after exactly the two sends counted
		// above.
		Assert.True(t.Has("totalenemies=0 SpawnPoints=[SP] WayPoints=[WP] redT=[T1] spawnactive=false"));

		t = Host.Run("creatures/runners-spent.scene");
		// With two spawn points the spawner still sends once and ends inactive.
		Assert.Equal(1, t.Count("[log] Respawned"));
		Assert.True(t.Has("totalenemies=0 SpawnPoints=[SP;SP] WayPoints=[WP;WP] redT=[T1;T2] spawnactive=false"));
	}

	[Fact]
	public void RunnerShotAtItsCoverAndStaticSoldierSentAtAnotherTargetRespawnRight()
	{
		// A runner shot just as it reaches its cover still dies, and the spawner sends it again.
		Trace t = Host.Run("creatures/runner-cover.scene");
		Assert.Equal(130, t.Frame("[anim] T1 standing_death_0"));
		// Searched from frame 52, so a respawn logged earlier does not count.
		Assert.Equal(301, t.Frame("[log] Respawned", 52));
		Assert.True(t.Has("totalenemies=0 SpawnPoints=[SP]"));
		// A static soldier sent at the girl fires at her; sent again plainly, it faces the player.
		t = Host.Run("creatures/static-alt.scene");
		// The position and rotation are matched as text, so their two-decimal rounding is part of
		// the expectation.
		Assert.True(t.Has("[show] EB1 pos=(8.40, 0.00, 10.00) rot=(0.00, 90.00, 0.00)"));
		Assert.True(t.Has("[show] Static pos=(0.00, 0.00, 10.00) rot=(0.00, 180.00, 0.00)"));
	}

	[Fact]
	public void PopUpSoldiersWakePopUpFireAndDieToShots()
	{
		Trace t = Host.Run("creatures/popup.scene");
		Assert.Equal(5, t.Frame("[anim] Rocket rs_ic_cnt_crch"));
		Assert.Equal(5, t.Frame("[anim] EliteAI es_ic_crouch"));
		Assert.Equal(26, t.Frame("[anim] Static crouch_cnt_ic"));   // woken by its resetter trigger
		Assert.Equal(142, t.Frame("[audio] Rocket mg"));
		Assert.Equal(216, t.Frame("[audio] EliteAI mg"));
		Assert.Equal(200, t.Frame("[audio] Static mg"));
		Assert.Equal(112, t.Frame("[audio] Elite mg"));
		Assert.Equal(240, t.Frame("[audio] Rocket hit"));
		Assert.Equal(240, t.Frame("[anim] Rocket rs_stnd_death_0"));
		Assert.Equal(250, t.Frame("[anim] EliteAI es_death_01"));
		Assert.Equal(260, t.Frame("[anim] Static stand_cnt_death_0"));
		Assert.Equal(270, t.Frame("[audio] Elite hit"));
		Assert.Equal(270, t.Frame("[anim] Elite stand_cnt_death_0"));
		Assert.Equal(291, t.Frame("[log] Static Enemy Rocket is DEAD"));
		// Rocket, static and elite soldiers count their kills; the elite AI counts none.
		Assert.Equal(340, t.Frame(Kills(3)));
	}

	[Fact]
	public void StationaryAndTurretSoldiersWakeOnTheRailAndTheDeadTurretMovesItOn()
	{
		Trace t = Host.Run("creatures/turret.scene");
		Assert.Equal(9, t.Frame("[anim] Stat idle"));
		Assert.Equal(27, t.Frame("[anim] Turret idle"));
		Assert.Equal(77, t.Frame("[anim] Turret shoot"));
		Assert.Equal(110, t.Frame("[anim] Stat crouch_cnt_shooting"));
		Assert.Equal(190, t.Frame("[show] Dolly pos=(0.00, 1.00, 4.00)"));   // halted at its stop
		Assert.Equal(200, t.Frame("[anim] Turret hit"));
		Assert.Equal(3, t.Count("[audio] Turret hit"));                     // 45 and 90 of 100 HP, then 45 after the revival
		Assert.Equal(250, t.Frame("[audio] Stat hit"));
		Assert.Equal(250, t.Frame("[anim] Stat stand_cnt_death_0"));
		Assert.Equal(260, t.Frame("[anim] Turret death"));
		Assert.Equal(260, t.Frame("[particles] Boom"));
		Assert.Equal(260, t.Frame("[audio] Turret boom"));
		Assert.Equal(300, t.Frame("stopwaypoint=\"002\""));                 // triggerNext: on to the next point
		// -1 means that from frame 200 on, the dolly never shows at its stop again.
		Assert.Equal(-1, t.Frame("[show] Dolly pos=(0.00, 1.00, 4.00)", 200));
		Assert.Equal(313, t.Frame("[anim] Turret idle", 261));              // the enemy car trigger revives it
		Assert.Equal(317, t.Frame("[anim] Turret hit", 261));               // with full HP: hurt, not dead again
		// There is one death only, so the hit at 317 after the revival must not kill it again.
		Assert.Equal(1, t.Count("[anim] Turret death"));
		Assert.Equal(320, t.Frame(Kills(2)));
	}

	[Fact]
	public void LaserCleanerTakesThreeHitsOrOneBlastThenTheSpawnerClearsAndMovesTheTrack()
	{
		Trace t = Host.Run("creatures/lasers.scene");
		Assert.Equal(15, t.Frame("[audio] LC wake"));
		Assert.Equal(15, t.Frame("[anim] LC wakeup"));
		Assert.Equal(66, t.Frame("[anim] LC dodge"));
		Assert.Equal(89, t.Frame("[audio] LC laser"));
		Assert.Equal(199, t.Frame("[audio] LC mg"));
		Assert.Equal(215, t.Frame("[render] H1 off"));
		// A hitbox goes off only on a hit the cleaner counts. Without that, H2 would show off at
		// 225.
		Assert.Equal(274, t.Frame("[render] H2 off"));   // not at 225, where it still reeled from the first
		Assert.Equal(349, t.Frame("[render] H3 off"));
		Assert.Equal(4, t.Count("[audio] LC hit"));   // three, then one after the no-hatch respawn (705)
		Assert.Equal(349, t.Frame("[audio] Gib splat"));
		Assert.Equal(349, t.Frame("[render] Mesh off"));
		Assert.Equal(415, t.Frame("[render] Mesh on"));
		// Searched from 350, past the splat at 349 from the third hitbox, to find the blast's.
		Assert.Equal(599, t.Frame("[audio] Gib splat", 350));   // the blast
		Assert.Equal(665, t.Frame("[audio] Spawner clear"));
		// The clear sound and the log line share frame 665: the spawner moves the track as it
		// clears.
		Assert.Equal(665, t.Frame("[log] laser cleaners killed, spawning next track piece"));
		Assert.True(t.Has("[show] Track pos=(0.00, 0.00, 2.72)"));
		Assert.Equal(760, t.Frame("[audio] LC hit", 705));   // respawned with no hatch: its hitboxes work again

		t = Host.Run("creatures/lasers-one-point.scene");
		Assert.Equal(13, t.Frame("[audio] L1 wake"));
		Assert.Equal(19, t.Frame("[audio] L2 wake"));
		// With one spawn point, the second cleaner still wakes, six frames after the first.
		Assert.True(t.Has("[show] L2 pos=(0.00, 0.00, 10.00)"));
	}
}
