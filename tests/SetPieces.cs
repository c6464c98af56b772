/*
 * Each test runs a set-piece scene and hands At a list of frames and texts. At checks each pair on
 * its own, so the list need not be in frame order. A few further assertions count lines or check
 * that a text never shows up.
 */
using System.Linq;
using Xunit;

// Set pieces, hazards and destructibles (J46-J55), each run from a scene in scenes/sets.
public class SetPieces
{
	// Each text is first seen at the frame given, searching from the frame before.
	static void At(Trace t, params (int frame, string text)[] seen)
	{
		// Because the search starts from the frame before, a match one frame early also fails,
		// since Frame would return that earlier frame. The failure message carries the whole trace
		// through Trace.ToString.
		foreach (var (frame, text) in seen) Assert.True(frame == t.Frame(text, frame - 1), frame + " " + text + " in\n" + t);
	}

	[Fact]
	public void TramPanelStepsOpenTheDoorAndTheClockAtZeroKills()
	{
		Trace t = Host.Run("sets/tram.scene");
		At(t, (1, "[gui] cross | 00:09"), (5, "[render] Lamp off"), (10, "[render] Aux on"), (95, "[render] Detach on"),
			(145, "[render] Ol1 off"), (210, "[render] Cabin on"), (256, "[audio] AutoDoor door"), (281, "[log] WayPointn"),
			(300, "[show] Door pos=(0.00, 3.00, 0.00)"));
		Assert.False(t.Has("buzz"));

		// A press while the light is off the core buzzes; at zero the runaway train kills.
		t = Host.Run("sets/tram-fail.scene");
		At(t, (40, "[audio] Tram buzz"), (102, "[audio] Player die"), (153, "[gui] skull | Runaway Train Fail."));
	}

	[Fact]
	public void EndPuzzleSparksOnAWrongSwitchAndOpensTheElevatorOnTheRightOrder()
	{
		Trace t = Host.Run("sets/puzzle.scene");
		// S1 end is matched at frame 30 and again at frame 90, as two separate sounds.
		At(t, (5, "[render] Sparks on"), (55, "[audio] Puzzle screwup"), (60, "Condition 1 met"), (70, "[render] Green on"),
			(125, "[audio] Puzzle correct"), (125, "[log] WayPointn"), (160, "[show] Elevator pos=(0.00, 0.00, 1.92)"),
			(30, "[audio] S1 end"), (90, "[audio] S1 end"));
		Assert.Equal(1, t.Count("screwup"));
		Assert.False(t.Has("Main end"));
	}

	[Fact]
	public void FinalDoorCountsDownThroughWavesThenOpensAndTheGirlRuns()
	{
		Trace t = Host.Run("sets/finaldoor.scene");
		At(t, (40, "Door Unlocking In: 00:06"), (60, "[anim] ChainGun fireup"), (90, "[audio] Wave1 spawn1"),
			(150, "rot=(0.00, 105.72, 0.00)"), (190, "[audio] Wave1 clear1"), (192, "[audio] Wave2 spawn2"),
			(345, "[audio] Door open"), (345, "[log] WayPointn"), (345, "[anim] Girl run"), (345, "[audio] Main Camera r1"),
			(400, "[show] Girl pos=(0.00, 0.00, 2.00)"));
		// Once the door is open no wave starts again and the countdown leaves the screen.
		Assert.Equal(2, t.Count("spawn1"));
		// Last throws if there is no gui line. Otherwise the final gui line of the trace must lack
		// the countdown text.
		Assert.DoesNotContain("Door Unlocking", t.Lines.Last(l => l.Contains("[gui]")));
	}

	[Fact]
	public void ProbePowerRunsOutIntoTheBadEnding()
	{
		Trace t = Host.Run("sets/probe.scene");
		// The ending text appears on the frame after the cutscene loads.
		At(t, (101, "[gui] Power | 1%"), (252, "[load] Stage-07a-cutscene-002"), (253, "Bad Ending"));
	}

	[Fact]
	public void MovingSetsReverseGravityLiftTheWedgeAndStop()
	{
		Trace t = Host.Run("sets/movingsets.scene");
		// Texts without a [show] prefix match any line that contains them, so these entries check
		// position alone.
		At(t, (3, "[audio] GravityZone countdown"), (11, "[log] Move Wedge Triggered"), (93, "[audio] ShaftStop stop"),
			(203, "[audio] GravityZone rotate"), (203, "[log] WayPointn"), (300, "Ground pos=(0.00, -15.20, 27.90)"),
			(300, "Box1 pos=(20.00, -13.27, 0.00)"), (300, "WedgeSet pos=(30.00, 2.00, 0.00)"),
			(300, "Shaft pos=(-20.00, 0.00, 0.00)"), (300, "Obstacles pos=(-30.00, 0.00, 2.84)"));
	}

	[Fact]
	public void DoorsOpenAndCloseAndTheElevatorCarriesTheCamera()
	{
		Trace t = Host.Run("sets/doors.scene");
		At(t, (13, "[audio] DoorA door"), (43, "[audio] DoorB door"), (60, "PanelA pos=(0.00, 2.00, 2.00)"),
			(73, "[audio] DoorB door"), (102, "[audio] DoorA door"), (103, "[audio] Elevator lift"),
			(115, "Main Camera pos=(0.00, 3.00, 11.00)"), (120, "PanelB pos=(10.00, 0.00, 0.00)"), (200, "Main Camera pos=(0.00, 0.20, -5.00)"));
	}

	[Fact]
	public void ShotSwitchesMoveTheRailTheGateTheLightsAndTheBridge()
	{
		Trace t = Host.Run("sets/switches.scene");
		At(t, (11, "[audio] Belt belt"), (18, "[log] WayPointx"), (25, "[log] WayPointb"), (25, "[render] Platform on"),
			(33, "[audio] Sign sign"), (41, "[render] L2 on"), (50, "Gate pos=(0.00, 51.92, 0.00)"), (50, "stopwaypoint=\"cw2a\""),
			(58, "[render] TV on"), (78, "[log] WayPointl"), (101, "[render] L3 on"), (160, "[render] L1 on"),
			(211, "[anim] Belt off"), (250, "Gate pos=(0.00, 50.00, 0.00)"));
		// Count spans the whole run, so Belt4 sounds only once.
		Assert.Equal(1, t.Count("Belt4 belt"));
	}

	[Fact]
	public void ShotCraneControllersMoveTheCrane()
	{
		Trace t = Host.Run("sets/crane.scene");
		At(t, (65, "Crane pos=(-2.04, 10.00, 0.00)"), (125, "Crane pos=(-2.04, 12.04, 0.00)"), (190, "Crane pos=(4.12, 10.25, 4.38)"));
	}

	[Fact]
	public void HazardsBlinkHurtStompSwitchPathsAndFall()
	{
		Trace t = Host.Run("sets/hazards.scene");
		// There are two separate stomp entries: the search from frame 95 skips the one at frame
		// 20.
		At(t, (1, "[audio] Player hurt"), (20, "[audio] Tether boom"), (20, "[render] Beam off"), (20, "stomp"), (96, "stomp"),
			(25, "[log] Spawning ja0"), (82, "[log] Spawning jb0"), (100, "Roller pos=(20.00, -17.52, 0.00)"), (101, "[render] Laser off"),
			(150, "[show] Crate (none)"), (301, "[render] Laser on"), (302, "[audio] Player hurt"), (200, "[render] Beam on"));
		// Spawn ja0 is seen at frame 25, but no second spawn ja1 follows it.
		Assert.False(t.Has("Spawning ja1"));
	}

	[Fact]
	public void DestructiblesBreakFallAndSoundWhenHit()
	{
		Trace t = Host.Run("sets/destructibles.scene");
		// Texts ending in "pos=(x, -" check only that the y value has turned negative, for the
		// objects that fall. The eb clangs at frames 71, 78 and 86 come before the break and boom
		// at frame 86.
		At(t, (3, "[audio] Tank blast"), (3, "[render] Debris on"), (5, "[audio] Shelf bang"), (10, "[render] Wall off"),
			(11, "[audio] Hollow crack"), (18, "[log] Box Went Splat"), (25, "[audio] Glass shatter"), (25, "[render] Pane off"),
			(26, "[audio] Trap creak"), (33, "[render] Crack on"), (41, "[audio] Valve hiss"), (56, "[audio] GravSwitch drop"),
			(61, "[log] WayPointx"), (63, "[audio] Gong ping"), (71, "[audio] Gong pong"), (71, "eb clang"), (78, "eb clang"),
			(86, "eb clang"), (86, "[active] Broken on"), (86, "[audio] eb boom"), (86, "[log] WayPointn"), (141, "[audio] Valve pop"),
			(161, "[render] Fire off"), (200, "DropBox pos=(18.00, -"), (200, "DropBox2 pos=(0.00, -"), (200, "Floor pos=(-70.00, -"),
			(200, "Shelf pos=(0.00, -"));
	}
}
