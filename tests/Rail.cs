/*
 * Each test runs a rail scene and checks either object positions, rotations and readouts on chosen
 * frames, read from the host's [show] lines through At, or the frame where a gui, audio or log
 * line first appears. The death-continue theory runs two scenes through the same checks, with the
 * death frame, the moved object and the expected position as parameters.
 */
using System.Linq;
using Xunit;

// The rail (J21), cover (J22), screen effects (J23) and the death screen's continue (J7).
public class Rail
{
	// The [show] line of the object at that frame.
	static string At(Trace t, int frame, string name)
	{
		// The frame, the name and the following pos= must stand together at the start of the line,
		// so a name cannot match a longer name that begins with it. First throws when no such line
		// exists, and that fails the test.
		return t.Lines.First(l => l.StartsWith(frame + " [show] " + name + " pos="));
	}

	[Fact]
	public void DollyHaltsAtAStopUntilTriggerNextThenRidesOn()
	{
		Trace t = Host.Run("rail/stop.scene");
		Assert.Equal(53, t.Frame("[log] WayPointc"));
		Assert.Equal(53, t.Frame("[gui] cover"));
		// Equal positions on frames 120 and 150 show the halt, and frame 200 shows the dolly
		// riding on.
		Assert.Contains("pos=(0.00, 0.00, 8.00)", At(t, 120, "StopDolly"));
		Assert.Contains("pos=(0.00, 0.00, 8.00)", At(t, 150, "StopDolly"));
		Assert.Contains("pos=(0.00, 0.00, 12.00)", At(t, 200, "StopDolly"));
	}

	[Fact]
	public void RailZonesFreeTheFocusChangeSpeedLoopOnceAndJump()
	{
		Trace t = Host.Run("rail/loop.scene");
		Assert.Contains("PlayerSpeed=9 BaseSpeed=4", At(t, 70, "StopDolly"));
		Assert.Contains("BypassLookAt=false", At(t, 70, "StopDolly"));
		Assert.Contains("rot=(0.00, 6.30, 0.00)", At(t, 110, "StopDolly"));
		Assert.Contains("PlayerSpeed=2 BaseSpeed=2", At(t, 110, "StopDolly"));
		Assert.Contains("pos=(0.00, 0.00, 6.80)", At(t, 200, "StopDolly"));
		Assert.Contains("pos=(10.00, 0.00, 21.08)", At(t, 390, "StopDolly"));
	}

	[Fact]
	public void CommanderRailFacesTheBossAndHaltsAtItsStop()
	{
		Trace t = Host.Run("rail/commander.scene");
		Assert.Contains("pos=(0.00, 0.00, 8.00) rot=(0.00, 84.09, 0.00)", At(t, 120, "Dolly"));
		Assert.Contains("pos=(0.00, 0.00, 10.40)", At(t, 160, "Dolly"));
	}

	[Fact]
	public void SmoothPathMarkerStartsAtTheFirstWaypointAndLoops()
	{
		Trace t = Host.Run("rail/smooth.scene");
		Assert.Contains("pos=(0.00, 0.00, 2.70)", At(t, 10, "Marker"));
		Assert.Contains("pos=(0.97, 0.00, 8.43)", At(t, 25, "Marker"));
		Assert.Contains("pos=(0.00, 0.00, 2.70)", At(t, 60, "Marker"));
		// past six waypoints the marker rides on to the last one
		Assert.Contains("pos=(0.00, 0.00, 75.20)", At(Host.Run("rail/smooth-long.scene"), 45, "Marker"));
	}

	[Fact]
	public void HeldCoverButtonLowersTheCameraAndHoldsFire()
	{
		Trace t = Host.Run("rail/cover.scene");
		Assert.Equal(41, t.Frame("[gui] clip | pistol | 1 | cover-held"));
		// The trailing underscore is needed because out is a C# keyword.
		string inCover = At(t, 70, "Main Camera"), out_ = At(t, 100, "Main Camera");
		Assert.Contains("pos=(0.00, 0.00, 2.00)", inCover);
		Assert.Contains("canfire=false", inCover);
		Assert.Contains("pos=(0.00, 1.00, 2.00)", out_);
		Assert.Contains("canfire=true", out_);
		Assert.Equal(101, t.Frame("[audio] Main Camera shot"));
		// A single shot line in the whole run, first at frame 101, means nothing fired while
		// canfire was false.
		Assert.Equal(1, t.Count("[audio] Main Camera shot"));
	}

	[Fact]
	public void CarCoverSlidesTheCameraLeftRightAndBack()
	{
		Trace t = Host.Run("rail/cover-car.scene");
		Assert.Equal(10, t.Frame("[gui] left-held | right"));
		// Only the x part of the position is checked here.
		Assert.Contains("pos=(-1.00,", At(t, 30, "Main Camera"));
		Assert.Contains("pos=(0.95,", At(t, 50, "Main Camera"));
		Assert.Contains("pos=(0.01,", At(t, 70, "Main Camera"));
	}

	[Fact]
	public void TrapCoverButtonHeldTakesCoverAndHoldsFire()
	{
		Trace t = Host.Run("rail/cover-trap.scene");
		Assert.Equal(31, t.Frame("| held"));
		Assert.Contains("canfire=false", At(t, 40, "Main Camera"));
	}

	[Fact]
	public void CarRidesToTheLastWaypointOfItsRail()
	{
		Trace t = Host.Run("rail/end-of-car-rail.scene");
		Assert.Contains("pos=(0.00, 0.00, 2.00)", At(t, 60, "Dolly"));
		Assert.False(t.Has("[exception]"));
	}

	[Fact]
	public void PathCoverHaltsTheDollyAndCoverCamLowersTheView()
	{
		Trace t = Host.Run("rail/cover-path.scene");
		Assert.Contains("pos=(0.00, 0.50, 1.52)", At(t, 60, "Main Camera"));
		Assert.Contains("pos=(0.00, 0.50, 1.52)", At(t, 80, "Main Camera"));
		Assert.Contains("canfire=false", At(t, 80, "Main Camera"));
		// the gun's clip of 3 is refilled in cover, which comes 0.3 s after the press
		Assert.Equal(42, t.Frame("[audio] Main Camera reload"));
		// The spaces around Bullets=10 keep a value such as 100 from matching.
		Assert.Contains(" Bullets=10 ", At(t, 60, "Main Camera"));
		Assert.Contains("pos=(0.00, 1.54, 4.64)", At(t, 120, "Main Camera"));
	}

	[Fact]
	public void BossCoverSlidesTheCameraAndTurnsTheTetherShaft()
	{
		Trace t = Host.Run("rail/cover-boss.scene");
		Assert.Contains("pos=(-1.00, 1.00, 1.00)", At(t, 80, "Main Camera"));
		Assert.Contains("rot=(0.00, 5.70, 0.00)", At(t, 80, "Shaft"));
		Assert.Contains("pos=(1.00, 1.00, 1.00)", At(t, 100, "Main Camera"));
		Assert.Contains("rot=(0.00, 348.30, 0.00)", At(t, 140, "Shaft"));
	}

	[Fact]
	public void ScreenEffectsFadeSplatShakeGlowZoomAndFadeOut()
	{
		Trace t = Host.Run("rail/effects.scene");
		// Each pair must equal a whole trace line, so the empty texts at frames 76, 153 and 230
		// mean the gui line is blank on those frames.
		foreach (var (frame, gui) in new[] { (1, "black"), (76, ""), (103, "goo"), (153, ""), (180, "white"), (230, ""), (335, "black") })
			Assert.Contains(frame + " [gui] " + gui, t.Lines);
		// The shake point is away from the origin at frame 162 and back at it by frame 170.
		Assert.DoesNotContain("pos=(0.00, 0.00, 0.00)", At(t, 162, "ShakePoint"));
		Assert.Contains("pos=(0.00, 0.00, 0.00)", At(t, 170, "ShakePoint"));
		Assert.Contains("currentFOV=40", At(t, 245, "Main Camera"));
		Assert.Contains("currentFOV=70", At(t, 330, "Main Camera"));
		Assert.Contains("currentFOV=70 allowShooting=true", At(t, 360, "Main Camera"));
	}

	[Theory]
	[InlineData("death-car", "Dolly", 71, "pos=(0.00, 0.01, 4.10)")]
	[InlineData("death-stop", "StopDolly", 109, "pos=(0.00, 0.00, 4.08)")]
	public void DeathScreenContinuePutsTheRailBackAtTheCheckpoint(string scene, string dolly, int death, string back)
	{
		Trace t = Host.Run("rail/" + scene + ".scene");
		Assert.Equal(death, t.Frame("[log] Instant Player Death"));
		// The death screen follows the death by 51 frames: frame 122 for death-car and frame 160
		// for death-stop.
		Assert.Equal(death + 51, t.Frame("[gui] menu-background | skull | You've Been Killed"));
		// Both scenes reset at frame 170, whatever their death frame.
		Assert.Equal(170, t.Frame("[log] Reset CP Complete"));
		// Searching from frame 170 ties this readout to the reset rather than to an earlier
		// readout.
		Assert.Equal(171, t.Frame("[gui] gun-icon | hearts-empty | hearts", 170));
		Assert.Contains(back, At(t, 172, dolly));
	}
}
