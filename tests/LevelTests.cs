/*
 * Checks a level's course from the target card to completion or failure, the reward sums, and the
 * pause and rate menus, by driving the level scenes with the host's commands. Each test sets the
 * static Constants the level reads before Host.Start, since the HostTest constructor resets only
 * some of them. Several tests start a scene more than once to try variants from a fresh state.
 * PlayerPrefs asserts show what a level saves for the menus that follow it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A level's start, goals, rewards, failing and menus.</summary>
public class LevelTests : HostTest {
	/// <summary>
	/// Card is looked up anew on each use, so it reads the LevelManager of whichever scene was
	/// started last.
	/// </summary>
	static ShowObjectivePanel Card { get { return Get<ShowObjectivePanel>("LevelManager"); } }

	/// <summary>
	/// The card stays up for about 3 s (shown at 2.9, gone by 3.1), and the five objects appear
	/// after it.
	/// </summary>
	[Fact]
	public void A_level_shows_the_target_card_runs_the_timer_and_applies_the_bought_weapons() {
		Constants.selectedWeapon = 3;
		Constants.PrimaryWeaponRange = 100;
		Constants.PrimaryWeaponDamage = 20.2f;
		Constants.PrimaryWeaponClipSize = 5;
		Constants.SecondaryWeaponRange = 160;
		Constants.SecondaryWeaponDamage = 35;
		Constants.SecondaryWeaponClipSize = 7.5f;
		Constants.SecondaryWeaponReloadTime = 3;
		Host.Start("Scene1");
		Assert.Equal("ROCKY", Card.targetNameText.text);
		Assert.Equal("MAIN TARGET", Card.RankText.text);
		Assert.Equal("KILL REWARD : 1000 $", Card.KillReward.text);
		Assert.True(Card.panel.gameObject.activeInHierarchy);
		Assert.False(Shown("objects0"));
		Run("wait 2.9");
		Assert.True(Card.panel.gameObject.activeInHierarchy);
		Run("wait 0.2");
		Assert.False(Card.panel.gameObject.activeInHierarchy);
		for (int i = 0; i < 5; i++) Assert.True(Shown("objects" + i));
		Assert.Equal("1:57", Text("timeText"));
		// With selectedWeapon 3, Guns0 and Guns3 are owned and Guns1 is not. Fractional stats come
		// out rounded up (damage 20.2 to 21, clip size 7.5 to 8), while ranges pass through
		// unchanged.
		WeaponBehavior primary = Get<WeaponBehavior>("Guns0"), secondary = Get<WeaponBehavior>("Guns3");
		Assert.True(primary.haveWeapon && secondary.haveWeapon);
		Assert.False(Get<WeaponBehavior>("Guns1").haveWeapon);
		Assert.Equal(100, primary.range);
		Assert.Equal(21, primary.damage);
		Assert.Equal(160, secondary.range);
		Assert.Equal(8, secondary.bulletsPerClip);
		Assert.Equal(1.2f, secondary.reloadAnimSpeed, 4);
	}

	[Fact]
	public void Kills_and_headshots_complete_the_level_credit_the_reward_and_open_the_next_level() {
		Host.Start("Scene1");
		// The first 60-point hit leaves 100 - 60 = 40 and no kill; the second kills and counts
		// one. With removeBody set, the body is destroyed between 14.9 and 15.1 s later, after
		// which the guard tests false.
		NPCDamage guard = Get<NPCDamage>("Guard1");
		guard.removeBody = true;
		Run("send Guard1 ApplyDamage 60");
		Assert.Equal(40, guard.hitPoints);
		Assert.Equal(0, Constants.killsInLevl);
		Run("send Guard1 ApplyDamage 60");
		Assert.True(guard.isDead);
		Assert.Equal(1, Constants.killsInLevl);
		Run("wait 14.9");
		Assert.True(guard);
		Run("wait 0.2");
		Assert.False(guard);
		// Guard2 falls to a headshot and the Target to 100 damage, leaving the main target in
		// state 4. The completed panel opens about 2 s later, with a camera fade to full.
		Run("headshot Guard2", "wait 7", "send Target ApplyDamage 100");
		Assert.Equal(1, Constants.mainKillsInLevl);
		Assert.Equal(4, Get<mainTargetAI>("Target").state);
		Assert.False(Shown("LevelCompletedBG"));
		string printed = Run("wait 2.1");
		Assert.Contains("Camera fade to 1", printed);
		Assert.True(Shown("LevelCompletedBG"));
		LevelPrizeCalculation prize = Get<LevelPrizeCalculation>("LevelCompletedBG");
		Assert.Equal("700 $", prize.KillReward.text);
		Assert.Equal("1000 $", prize.targetKillReward.text);
		Assert.Equal("200 $", prize.headShotReward.text);
		// The three rewards, 700 + 1000 + 200 = 1900, are added to the constructor's 1000 to give
		// 2900, which is also saved. Finishing level 1 saves MaxLevel 2.
		Assert.Equal("1900$", prize.totalReward.text);
		Assert.Equal(2900, Constants.CurrentBalance);
		Assert.Equal(2900, PlayerPrefs.GetFloat("CurrentBalance"));
		Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel"));
		// Below level 3, no rate prompt follows the completed panel.
		Run("wait 2");
		Assert.False(Shown("LetUSKnowBG"));
	}

	/// <summary>
	/// Completing level 2 while level 4 is already open leaves the highest level at 4 and saves no
	/// MaxLevel. Completing level 10 sets AlllevelsCompleted without raising the highest level past
	/// 10.
	/// </summary>
	[Fact]
	public void Replaying_an_earlier_level_opens_nothing_and_the_last_level_completes_all() {
		Constants.HighestLevelTobeUnlocked = 4;
		Constants.currentLevel = 2;
		Host.Start("Scene2");
		Run("click levelCompleted");
		Assert.Equal(4, Constants.HighestLevelTobeUnlocked);
		Assert.False(PlayerPrefs.HasKey("MaxLevel"));
		Constants.HighestLevelTobeUnlocked = Constants.currentLevel = 10;
		Host.Start("Scene10");
		Run("click levelCompleted");
		Assert.True(Constants.AlllevelsCompleted);
		Assert.Equal(10, Constants.HighestLevelTobeUnlocked);
	}

	/// <summary>
	/// majorTargetOnly finishes on the main target alone. anotherTarget is not finished by both
	/// guards and needs the package at z 71, after which the completed panel is up within 2.1 s.
	/// </summary>
	[Fact]
	public void Objective_variants_complete_on_their_own_goals() {
		Host.Start("Scene1");
		Get<LevelObjective>("LevelManager").majorTargetOnly = true;
		Run("send Target ApplyDamage 100");
		Assert.False(Get<LevelObjective>("LevelManager").enabled);
		Host.Start("Scene1");
		Get<LevelObjective>("LevelManager").anotherTarget = true;
		Run("send Guard1 ApplyDamage 100", "send Guard2 ApplyDamage 100", "wait 0.1");
		Assert.True(Get<LevelObjective>("LevelManager").enabled);
		Run("move Package -30 0 71", "wait 2.1");
		Assert.False(Get<LevelObjective>("LevelManager").enabled);
		Assert.True(Shown("LevelCompletedBG"));
	}

	/// <summary>
	/// Further damage to a dead guard, whether by shot, by car or by a direct call, neither changes
	/// the time scale nor counts a second kill.
	/// </summary>
	[Fact]
	public void A_hit_on_a_dead_NPC_leaves_time_at_normal_speed() {
		Host.Start("Scene1");
		Run("send Guard1 ApplyDamage 100", "send Guard1 ApplyDamage 100");
		Assert.Equal(1, Time.timeScale);
		Run("click ApplyDamageByCar 10");
		Assert.Equal(1, Time.timeScale);
		Get<NPCDamage>("Guard1").ApplyDamage(10, Vector3.zero, Vector3.zero, null, true);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Constants.killsInLevl);
	}

	/// <summary>
	/// Each case starts from a fresh Scene1. The timer runs out between 122 and 123.1 s; a friendly
	/// hit fails the level 1.9 to 2.1 s later and destroys the friendly; PathClearToMove lets the
	/// target escape within 3 s; and the package counts at z 71 but not at 73.
	/// </summary>
	[Fact]
	public void The_level_fails_on_time_on_a_friendly_hit_and_when_the_target_escapes() {
		Host.Start("Scene1");
		Run("wait 122");
		Assert.False(Shown("LevelFailedBG"));
		Run("wait 1.1");
		Assert.True(Shown("LevelFailedBG"));
		Host.Start("Scene1");
		GameObject friendly = Obj("Friendly");
		Run("send Friendly ApplyDamage", "wait 1.9");
		Assert.False(Shown("LevelFailedBG"));
		Run("wait 0.2");
		Assert.True(Shown("LevelFailedBG"));
		Assert.False(friendly);
		Host.Start("Scene1");
		Run("wait 2");
		Assert.False(Shown("LevelFailedBG"));
		Run("set PathClearToMove true", "wait 3");
		Assert.True(Shown("LevelFailedBG"));
		Host.Start("Scene1");
		Run("move Package -30 0 73");
		Assert.False(Constants.targetCompleted);
		Run("move Package -30 0 71");
		Assert.True(Constants.targetCompleted);
	}

	[Fact]
	public void Escape_pauses_until_the_level_ends_and_the_menu_buttons_navigate() {
		Host.Start("Scene1");
		// Escape shows a pause interstitial, sets timeScale to 0 and opens the pause menu; Resume
		// sets timeScale back to 1.
		Assert.Contains("Ad: show interstitial-on-pause", Run("key Escape"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Constants.Paused && Shown("PauseMenu"));
		Run("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PauseMenu"));
		// The slider's value is stored directly as the touch sensitivity.
		Run("slide SensitivitySlider 0.4");
		Assert.Equal(0.4f, Constants.touchSensitivity);
		// With only level 1 unlocked, the scene is still Scene1 after Next. Once
		// HighestLevelTobeUnlocked is 2, Next goes to the briefing and sets currentLevel 2.
		Run("click Next");
		Assert.Equal("Scene1", Scene);
		Run("key Escape");
		// Restart reloads Scene1, and the card and timer then behave as on a first start.
		Assert.Contains("Loaded level Scene1", Run("click Restart"));
		Run("wait 3.1");
		Assert.False(Card.panel.gameObject.activeInHierarchy);
		Assert.Equal("1:57", Text("timeText"));
		Constants.HighestLevelTobeUnlocked = 2;
		Run("click Next");
		Assert.Equal("Objective", Scene);
		Assert.Equal(2, Constants.currentLevel);
		Leads("Scene2", "click MainMenu", "Weapon_Selection");
		Host.Start("Scene2");
		// Once the level has failed, Escape no longer opens the pause menu.
		Run("send Friendly ApplyDamage", "wait 2.1", "key Escape");
		Assert.True(Shown("LevelFailedBG"));
		Assert.False(Shown("PauseMenu"));
	}

	/// <summary>
	/// Each pass clears the saved rating and starts level 3 fresh, and 3 s after the friendly hit
	/// the prompt is up with time frozen. RemindMeLater only closes it, the other two also save
	/// RatedUs 1 and set ratedUS, and only RateUS opens a URL.
	/// </summary>
	[Fact]
	public void From_level_3_the_rate_prompt_follows_once_and_its_buttons_close_it() {
		Constants.currentLevel = 3;
		foreach (string button in new[] { "RemindMeLater", "NoThanks", "RateUS" }) {
			PlayerPrefs.DeleteAll();
			Constants.ratedUS = false;
			Host.Start("Scene3");
			Run("send Friendly ApplyDamage", "wait 3");
			Assert.True(Shown("LetUSKnowBG"));
			Assert.Equal(0, Time.timeScale);
			string printed = Run("click " + button);
			Assert.False(Shown("LetUSKnowBG"));
			Assert.Equal(button != "RemindMeLater", Constants.ratedUS);
			Assert.Equal(button != "RemindMeLater" ? 1 : 0, PlayerPrefs.GetInt("RatedUs"));
			Assert.Equal(button == "RateUS", printed.Contains("Open URL:"));
			// The prompt left time frozen, so it is set back to normal by hand before the next
			// pass.
			Time.timeScale = 1;
		}
		// The last pass, RateUS, left RatedUs saved and ratedUS set, so a later failure shows no
		// prompt.
		Host.Start("Scene3");
		Run("send Friendly ApplyDamage", "wait 3");
		Assert.False(Shown("LetUSKnowBG"));
	}
}
