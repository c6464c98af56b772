using Xunit;

// The player's jobs (J13 to J20): guns, aiming, bullets, health, checkpoints, pickups and the relic.
public class PlayerJobs
{
	[Fact]
	public void J13_GunFiresAPooledBulletIntoTheHitboxAndAnEmptyClipReloads()
	{
		Trace t = Host.Run("player/gun.scene");
		// Frame gives the frame of the first line holding the text. The asserts need not run in
		// frame order; each only pins its event to its frame.
		Assert.Equal(20, t.Frame("[audio] Main Camera rat"));
		Assert.Equal(20, t.Frame("[gui] cross | clip1 | MG | 1 | CLIP x0"));
		Assert.Equal(30, t.Frame("[show] b1 pos=(0.00, 0.00, 10.00)"));
		Assert.Equal(48, t.Frame("[audio] Soldier ugh"));
		Assert.Equal(48, t.Frame("[anim] Soldier stand_cnt_death_0"));
		// the machine gun's empty clip, with no clip left, falls back to the gun
		Assert.Equal(66, t.Frame("[audio] Main Camera rl", 2));
		Assert.Equal(66, t.Frame("[gui] cross | clip1 | Gun | 2 | UNLIMITED"));
		// The gun's clip goes from 2 to 0 by frame 100, while UNLIMITED shows it never runs out of
		// clips.
		Assert.Equal(100, t.Frame("[gui] cross | clip1 | Gun | 0 | UNLIMITED"));
		// Searching from 101 skips the reload at 66, so this is the second one, 45 frames after
		// the clip reads 0.
		Assert.Equal(145, t.Frame("[audio] Main Camera rl", 101));
		Assert.Equal(145, t.Frame("[gui] cross | clip1 | Gun | 2 | UNLIMITED", 101));
	}

	[Fact]
	public void J14_OtherGunsFireAndZonesPutTheGunAwayOrSwitchToRayAiming()
	{
		Trace t = Host.Run("player/guns.scene");
		Assert.Equal(20, t.Frame("[audio] Pistol pew"));
		Assert.Equal(40, t.Frame("[log] Crane Controller Hit!!!!"));
		// the second shot aims as the first: the view comes back from its kick
		Assert.Equal(60, t.Frame("[log] Crane Controller Hit!!!!", 41));
		Assert.Equal(75, t.Frame("[audio] Pistol click"));
		// The ghost crosshair shows at 70, five frames before the empty click at 75.
		Assert.Equal(70, t.Frame("[gui] ghostcross"));
		Assert.Equal(100, t.Frame("[log] Crane Controller Hit!!!!", 61));
		// Exactly two pistol shots sound. A third pew anywhere in the run fails this, although a
		// third hit is logged at 100.
		Assert.Equal(2, t.Count("[audio] Pistol pew"));

		Trace z = Host.Run("player/zones.scene");
		// the gun-off zone clears the gun's readout; the ray zone brings the ray crosshair instead
		Assert.Contains("10 [gui] ", z.Lines);
		Assert.Equal(30, z.Frame("[gui] cross | clip1 | Pistol | 1", 2));
		Assert.Contains("51 [gui] ", z.Lines);
		Assert.Equal(52, z.Frame("[gui] raycross"));
		Assert.Equal(60, z.Frame("[log] Crane Controller Hit!!!!"));
		// Has searches the whole run, so a bang at any frame fails the test.
		Assert.False(z.Has("[audio] Main Camera bang"));
	}

	[Fact]
	public void J15_AClickOnATrainObjectInRangeHitsIt()
	{
		Trace t = Host.Run("player/train.scene");
		Assert.Equal(10, t.Frame("[log] Train Controller Hit!!!!"));
		Assert.Equal(10, t.Frame("[audio] Panel honk"));
		Assert.Equal(10, t.Frame("[render] Horn on"));
		Assert.Equal(90, t.Frame("[log] SETTING ACTION! PC"));
		// the overlay's point box holds the core: the first step is set
		Assert.Equal(90, t.Frame("[audio] Panel ding"));
	}

	[Fact]
	public void RayAimingHitsOnlyTrainObjectsWithinRange()
	{
		Trace t = Host.Run("player/ray.scene");
		// Puzzle 3 must never register a hit, at any frame.
		Assert.False(t.Has("Puzzle Hit Registered 3"));
		Assert.Equal(20, t.Frame("[log] Puzzle Hit Registered 1"));
		Assert.Equal(20, t.Frame("[audio] Puzzle clack"));
		Assert.Equal(20, t.Frame("[render] L on"));
	}

	[Fact]
	public void J16_EnemyBulletsHurtTheHeadBleedsTheWallSmokesTheRocketExplodes()
	{
		Trace t = Host.Run("player/impacts.scene");
		Assert.Equal(52, t.Frame("[audio] Carcass squish"));
		Assert.Equal(117, t.Frame("[audio] Soldier ratatat"));
		Assert.Equal(128, t.Frame("[audio] hitbox ow"));
		Assert.Equal(128, t.Frame("[gui] hurt | "));
		Assert.Equal(158, t.Frame("[audio] ImpactManager splat0"));
		Assert.Equal(158, t.Frame("[render] Blood0 on"));
		Assert.Equal(158, t.Frame("[audio] Soldier ugh"));
		// the blood shows where the bullet met the head, which stays in place
		Assert.Equal(160, t.Frame("[show] head pos=(0.00, 0.00, 10.00)"));
		Assert.Equal(160, t.Frame("[show] Blood0 pos=(0.00, 0.00, 8.00)"));
		// the smoke stays where the bullet met the wall
		Assert.Equal(200, t.Frame("[show] Smoke pos=(6.15, 0.00, 20.08)"));
		Assert.Equal(230, t.Frame("[audio] Main Camera boom"));
		Assert.Equal(250, t.Frame("[particles] Flash"));
		// Count holds the blast to one kaboom for the whole run.
		Assert.Equal(1, t.Count("[audio] Chunks kaboom"));
		// the blast throws its chunk up and away from where it lay (7.15, 0, 20.08)
		Assert.Equal(260, t.Frame("[show] c0 pos=(7.18, 0.54, 20.08)"));
	}

	[Fact]
	public void J17_HitsTakeHeartsAndAtNoneThePlayerDiesIntoTheDeathScreen()
	{
		Trace t = Host.Run("player/health.scene");
		Assert.Equal(26, t.Frame("[audio] hitbox ow"));
		Assert.Equal(26, t.Frame("[gui] hurt | noheart | hearts"));
		Assert.Equal(95, t.Frame("[audio] hitbox oof"));
		// Each search starts one frame after the previous hurt, so these pick out successive hits
		// at 26, 151, 253 and 355, gaps of 125, 102 and 102.
		Assert.Equal(151, t.Frame("[audio] hitbox ow", 96));
		Assert.Equal(253, t.Frame("[audio] hitbox ow", 152));
		Assert.Equal(355, t.Frame("[audio] hitbox ow", 254));
		Assert.Equal(355, t.Frame("[audio] hitbox aargh"));
		// Counted over the whole run, so the fourth hurt brings the only death cry.
		Assert.Equal(1, t.Count("aargh"));
		Assert.Equal(355, t.Frame("[gui] black | "));
		// The death screen comes 51 frames after the screen turns black.
		Assert.Equal(406, t.Frame("[gui] menubg | skull | You've Been Killed"));
	}

	[Fact]
	public void J18_PassingACheckpointSetsItWithASound()
	{
		Trace t = Host.Run("player/checkpoint.scene");
		Assert.Equal(20, t.Frame("[audio] CP1 ding"));
		Assert.Equal(20, t.Frame("[gui] Current CheckPoint: 1"));
		Assert.Equal(71, t.Frame("[audio] CP2 ding"));
		Assert.Equal(71, t.Frame("[gui] Current CheckPoint: 2"));
	}

	[Fact]
	public void J19_PickupsGiveAmmoAHeartACratesDropAndTheRocketLauncher()
	{
		Trace t = Host.Run("player/pickups.scene");
		Assert.Equal(40, t.Frame("[log] Box Went Splat"));
		Assert.Equal(70, t.Frame("[render] Clip on"));
		Assert.Equal(110, t.Frame("[audio] Clip clack"));
		Assert.Equal(110, t.Frame("[gui] clip1 | MG | 3 | CLIP x1"));
		Assert.Equal(150, t.Frame("[audio] Meds ahh"));
		Assert.Equal(150, t.Frame("[render] Meds off"));
		// a respawning clip not yet taken stays put
		Assert.Equal(20, t.Frame("[show] Spare pos=(50.00, 50.00, 50.00)"));
		Assert.Equal(240, t.Frame("[gui] clip1 | Rocket | 1"));
		Assert.Equal(300, t.Frame("stopwaypoint=\"p02\""));
		// the launcher's rockets stay explosive: the soldier is blown apart
		Assert.Equal(273, t.Frame("[log] gib's ahoy!"));
		// No ordinary death sound at any frame, so the soldier dies only by the blast.
		Assert.False(t.Has("[audio] Soldier ugh"));
	}

	[Fact]
	public void J20_TheArmedRelicKillsEveryEnemyOfTheBattle()
	{
		Trace t = Host.Run("player/relic.scene");
		Assert.Equal(60, t.Frame("[log] Watch Ad for Relic Game"));
		Assert.Equal(210, t.Frame("[load] relic-battle"));
		Assert.Equal(225, t.Frame("[audio] Spawner spawn"));
		Assert.Equal(270, t.Frame("[anim] Relic fire"));
		Assert.Equal(270, t.Frame("[audio] Relic whoom"));
		Assert.Equal(2, t.Count("[log] gib's ahoy!"));
		// The first of the two kills lands the frame after the relic fires, and by then its clip
		// reads 0.
		Assert.Equal(271, t.Frame("[log] gib's ahoy!"));
		Assert.Equal(271, t.Frame("[gui] relicclip | Pistol | 0"));
		Assert.Equal(375, t.Frame("[audio] Spawner clear"));
	}
}
