/*
 * Plays Scene1 through the host's text commands and checks the headshot, guard, vehicle and aiming
 * scripts by the state they leave on named objects. Each test starts the scene afresh with
 * Host.Start and advances simulated time with "wait" commands, so every timing asserted is in
 * seconds of play. The tests read objects back through the HostTest helpers. Several tests set
 * static Constants between commands to steer the scripts in the middle of a scene.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Headshots, enemy guards, the car, touch aim and the scope.</summary>
public class ActionTests : HostTest {
	/// <summary>
	/// The headshot is fired at 3 s. Its clone holds still for the first 0.2 s and has moved by 0.3
	/// s, and the target is dead within another 6.5 s. The badge clears and the hidden input canvas
	/// returns 3 seconds after that.
	/// </summary>
	[Fact]
	public void A_headshot_flies_a_bullet_to_the_NPC_and_kills_it_through_the_directional_damage() {
		Host.Start("Scene1");
		Run("wait 3", "headshot Target");
		Assert.False(Shown("inputCanvas"));
		Vector3 start = Obj("headShot(Clone)").transform.position;
		Run("wait 0.2");
		Assert.Equal(start, Obj("headShot(Clone)").transform.position);
		Run("wait 0.1");
		Assert.NotEqual(start, Obj("headShot(Clone)").transform.position);
		Run("wait 6.5");
		NPCDamage target = Get<NPCDamage>("Target");
		Assert.True(target.isDead);
		Assert.Equal(1, Constants.mainKillsInLevl);
		Assert.False(Get<mainTargetAI>("Target").enabled || Get<SelectAIMode>("Target").enabled);
		// Equal with precision 1 compares after rounding to one decimal. Adding 360 means the yaw
		// read back is expected as -156.8 degrees, which is 203.2 once shifted by a full turn.
		Assert.Equal(203.2f, target.transform.rotation.eulerAngles.y + 360, 1);
		Assert.True(Shown("bloodSplash(Clone)") && Shown("headShotBadge"));
		Run("wait 3");
		// Once the bullet clone is destroyed, looking it up by name is expected to throw
		// ArgumentException rather than give null.
		Assert.Throws<System.ArgumentException>(() => Obj("headShot(Clone)"));
		Assert.False(Shown("headShotBadge"));
		Assert.True(Shown("inputCanvas"));
		Assert.False(Constants.headShotFired);
		// ShowBadge brings the badge back for about two seconds: it is still shown at 1.9 s and
		// gone by 2.1 s.
		Run("click ShowBadge", "wait 1.9");
		Assert.True(Shown("headShotBadge"));
		Run("wait 0.2");
		Assert.False(Shown("headShotBadge"));
	}

	/// <summary>
	/// After the first bullet is gone, Guard1 has lost exactly the 10 points named in the command
	/// (100 - 10 = 90). A second bullet again stays put for its first 0.2 s.
	/// </summary>
	[Fact]
	public void A_second_headshot_bullet_waits_before_it_flies() {
		Host.Start("Scene1");
		Run("wait 3", "headshot Guard1 10", "wait 9");
		Assert.Throws<System.ArgumentException>(() => Obj("headShot(Clone)"));
		Assert.Equal(90, Get<NPCDamage>("Guard1").hitPoints);
		Run("headshot Guard2 10");
		Vector3 start = Obj("headShot(Clone)").transform.position;
		Run("wait 0.2");
		Assert.Equal(start, Obj("headShot(Clone)").transform.position);
	}

	[Fact]
	public void A_guard_patrols_chases_and_shoots_the_player_then_returns_to_its_path() {
		Host.Start("Scene1");
		Transform guard = Obj("Guard1").transform;
		FPSPlayer player = Get<FPSPlayer>("Player");
		Run("wait 1");
		float z = guard.position.z;
		Run("wait 1");
		Assert.NotEqual(z, guard.position.z);
		// While headShotFired is set, the guard does not notice the moved player. Clearing it lets
		// the guard find the player within 3 s and turns off its waypoint walker.
		Constants.headShotFired = true;
		Run("move Player 0 0 15", "wait 3");
		Assert.False(Get<NavMeshTarget>("Guard1").playerFound);
		Constants.headShotFired = false;
		Run("wait 3");
		Assert.True(Get<NavMeshTarget>("Guard1").playerFound);
		Assert.False(Get<hoMove>("Guard1").enabled);
		Assert.True(guard.position.z < 40);
		Run("wait 20");
		// The chase ends with the guard standing between z 29.5 and 30 at yaw 180, which faces
		// toward decreasing z, where the player was moved.
		Assert.InRange(guard.position.z, 29.5f, 30);
		Assert.Equal(180, guard.rotation.eulerAngles.y, 1);
		float hitPoints = player.hitPoints;
		Assert.True(hitPoints < 100);
		// Within the next 30 s at least one shot prints "Player hit", and the player's hit points
		// end at 70.
		Assert.Contains("Player hit", Run("wait 30"));
		Assert.Equal(70, player.hitPoints);
		// Moving the player away makes the guard lose it within 6 s and hands the guard back to
		// the waypoint walker.
		Run("move Player 0 0 -30", "wait 6");
		Assert.True(Get<hoMove>("Guard1").enabled);
		Assert.False(Get<NavMeshTarget>("Guard1").playerFound);
		// low and high start at the opposite ends of the patrol, 48 and 40. The final check passes
		// only if the 9 s of sampling sees the guard come within 0.1 of both ends, while the range
		// check keeps it between them.
		float low = 48, high = 40;
		for (int i = 0; i < 90; i++) {
			Run("wait 0.1");
			Assert.InRange(guard.position.z, 39.99f, 48.01f);
			low = System.Math.Min(low, guard.position.z);
			high = System.Math.Max(high, guard.position.z);
		}
		Assert.True(low < 40.1f && high > 47.9f);
	}

	/// <summary>
	/// Entering copies the player's 77 hit points into CarHealth, swaps the on-foot rig for the
	/// vehicle's and points the minimap and compass at the car. Leaving copies the car's 55 back,
	/// restores the rig and clears vehicleinFront to -1.
	/// </summary>
	[Fact]
	public void The_car_carries_the_player_rig_and_its_hit_points_there_and_back() {
		Host.Start("Scene1");
		Get<FPSPlayer>("Player").hitPoints = 77;
		Run("set vehicleinFront 0");
		Assert.True(Shown("EnterVehicleMode"));
		Run("click EnterVehicle");
		Assert.False(Shown("SniperScope") || Shown("FPSControls") || Shown("Crosshair(Clone)") || Shown("Player") || Shown("MainCamera"));
		Assert.True(Shown("VehicleControls") && Shown("vehicleCam") && Shown("Car") && Shown("EnterFPSMode"));
		Assert.Equal(0, Get<VehicleStandardInput>("VehicleManager").throttle);
		Assert.Equal(77, Get<CarHealth>("VehicleManager").hitPoints);
		Assert.Equal(Obj("Car"), Get<bl_MiniMap>("MiniMap").m_Target);
		Assert.Equal(Obj("Car").transform, Get<bl_MMCompass>("MiniMap").Target);
		Get<CarHealth>("VehicleManager").hitPoints = 55;
		Run("move Car -20 0 35", "click EnterFPS");
		Assert.True(Shown("Player") && Shown("MainCamera") && Shown("FPSControls") && Shown("Crosshair(Clone)"));
		Assert.False(Shown("Car") || Shown("vehicleCam") || Shown("VehicleControls"));
		Assert.Equal(new Vector3(10, 0, 5), Obj("Player").transform.position);
		Assert.Equal(55, Get<FPSPlayer>("Player").hitPoints);
		Assert.Equal(Obj("Player"), Get<bl_MiniMap>("MiniMap").m_Target);
		Assert.Equal(-1, Constants.vehicleinFront);
		Assert.False(Shown("EnterVehicleMode"));
		// With the car mode gone, the EnterVehicle button is hidden, so the click is reported as
		// hidden and the vehicle controls stay off.
		Assert.Contains("hidden", Run("click EnterVehicle"));
		Assert.False(Shown("VehicleControls"));
	}

	/// <summary>
	/// With vehicleinFront left at the constructor's -1, EnterVehicle still swaps the controls and
	/// retargets the minimap to the car. The car itself stays inactive and the player gets no
	/// parent.
	/// </summary>
	[Fact]
	public void Entering_with_no_car_in_front_switches_the_controls_only() {
		Host.Start("Scene1");
		Get<FPSVehicleSwitch>("VehicleSwitch").EnterVehicle();
		Assert.True(Shown("VehicleControls") && Shown("Player"));
		Assert.False(Shown("Car"));
		Assert.Null(Obj("Player").transform.parent);
		Assert.Equal(Obj("Car"), Get<bl_MiniMap>("MiniMap").m_Target);
	}

	/// <summary>
	/// A drag turns the camera's local angles by 0.7 per pixel, the touchSensitivity set in the
	/// constructor. For example, a (-50, 20) drag gives yaw -35 and pitch -14.
	/// </summary>
	[Fact]
	public void Touches_turn_the_camera_outside_the_left_quarter_slower_when_zoomed_and_not_while_paused() {
		Host.Start("Scene1");
		Transform cam = Obj("MainCamera").transform;
		// A touch right after the start leaves the camera as it was. The next one, after 3 s, has
		// turned it partway by 0.1 s and fully within a second.
		Run("touch 900 400 -50 20");
		Run("wait 1");
		Assert.Equal(Vector3.zero, cam.localEulerAngles);
		Run("wait 2", "touch 900 400 -50 20", "wait 0.1");
		Assert.True(cam.localEulerAngles.y < -5 && cam.localEulerAngles.y > -35);
		Run("wait 1");
		Assert.Equal(-35, cam.localEulerAngles.y, 0);
		Assert.Equal(-14, cam.localEulerAngles.x, 0);
		Run("touch 300 400 -50 20", "wait 1");
		Assert.Equal(-35, cam.localEulerAngles.y, 0);
		// Zoomed, the same 50-pixel drag adds only 3.5 degrees, a tenth of the unzoomed 35, taking
		// yaw to -38.5. The scope replaces the gun model until resetZoomFlag.
		Run("set zoomed true", "touch 300 400 -50 0", "wait 1");
		Assert.Equal(-38.5f, cam.localEulerAngles.y, 0);
		Assert.True(Shown("SniperScope"));
		Assert.False(Shown("SniperGunModel"));
		Run("click resetZoomFlag");
		Assert.False(Constants.zoomed || Shown("SniperScope"));
		Assert.True(Shown("SniperGunModel"));
		// A 500-pixel vertical drag would take pitch to -14 - 350, but it stops at -60.
		Run("touch 900 400 0 500", "wait 1");
		Assert.Equal(-60, cam.localEulerAngles.x, 0);
		// A touch made while paused turns nothing after Resume, and no touch turns the camera once
		// GameOver is set.
		Run("key Escape", "touch 900 400 -50 0", "click Resume", "wait 1");
		Assert.Equal(-38.5f, cam.localEulerAngles.y, 0);
		Constants.GameOver = true;
		Run("touch 900 400 -50 0", "wait 1");
		Assert.Equal(-38.5f, cam.localEulerAngles.y, 0);
	}
}
