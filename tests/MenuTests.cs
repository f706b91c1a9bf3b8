/*
 * Drives the main menu, weapon shop, level selection and briefing through the host's commands. It
 * checks what these scenes show, what they print for ads, links and the store, and what they save
 * to PlayerPrefs. Most tests start scenes in this process, but one runs the built game twice as
 * separate processes, feeding commands on standard input, to show that saved progress outlives a
 * run. Prices and balances are worked from the 1000 that the HostTest constructor sets.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu, the weapon shop, level selection and the briefing.</summary>
public class MenuTests : HostTest {
	/// <summary>
	/// A saved RatedUs of 1 sets ratedUS on load. MoreApps and FeedBack open store links, Escape
	/// shows an exit interstitial and the exit panel, No closes it, Yes quits and Play opens the
	/// shop.
	/// </summary>
	[Fact]
	public void Main_menu_shows_ads_reads_rating_and_handles_its_buttons() {
		PlayerPrefs.SetInt("RatedUs", 1);
		string started = Load("Main_Menu");
		Assert.Contains("Ad: load interstitial-on-start", started);
		Assert.Contains("Ad: show interstitial-on-start", started);
		Assert.Contains("Analytics: started", started);
		Assert.True(Constants.ratedUS);
		Assert.False(Shown("ExitBG"));
		string printed = Run("click MoreApps", "click FeedBack", "key Escape");
		Assert.Contains("Open URL: market://search?q=pub:Sample+Studio", printed);
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.samplestudio.sniper.assassin47", printed);
		Assert.Contains("Ad: show interstitial-on-exit", printed);
		Assert.True(Shown("ExitBG"));
		Run("click No");
		Assert.False(Shown("ExitBG"));
		Run("click Yes");
		Assert.True(Engine.quit);
		Run("click Play");
		Assert.Equal("Weapon_Selection", Scene);
	}

	/// <summary>
	/// With nothing saved, the menu writes RatedUs 0, so the -1 default never comes back, but it
	/// leaves ratedUS as it was before the start.
	/// </summary>
	[Fact]
	public void A_first_menu_start_saves_no_rating_and_keeps_the_flag() {
		Constants.ratedUS = true;
		Host.Start("Main_Menu");
		Assert.Equal(0, PlayerPrefs.GetInt("RatedUs", -1));
		Assert.True(Constants.ratedUS);
	}

	/// <summary>
	/// The first visit writes defaults: the balance and every gun's name and status, with gun 0
	/// owned and gun 9 locked.
	/// </summary>
	[Fact]
	public void Shop_saves_every_gun_on_the_first_visit_and_loads_them_later() {
		Host.Start("Weapon_Selection");
		Assert.Equal(1000, PlayerPrefs.GetFloat("CurrentBalance"));
		Assert.Equal("FALCON", PlayerPrefs.GetString("gunName3"));
		Assert.Equal(1, PlayerPrefs.GetInt("gunStatus0"));
		Assert.Equal(0, PlayerPrefs.GetInt("gunStatus9"));
		// Buying HUNTER for 500 and one upgrade at 250 leaves 1000 - 500 - 250 = 250 saved. The
		// next start reloads that 250 over the 1000 put back into Constants, and the upgrade price
		// shows doubled to 500.
		Run("click ToggleOnSButtonPress 0", "click OnBuyButtonPressed", "click upgrade 1");
		Constants.CurrentBalance = 1000;
		Host.Start("Weapon_Selection");
		Run("click ToggleOnSButtonPress 0");
		Assert.Equal(250, Constants.CurrentBalance);
		Assert.Equal("UNLOCKED", Text("weaponPrice"));
		Assert.Equal("500", Text("upgradePrice1"));
		// Saved data without a gun's keys: the gun keeps its own id and name and saves under them.
		PlayerPrefs.DeleteAll();
		// With oneTimeOnly already saved, the shop writes no defaults, so only what the purchase
		// itself saves appears.
		PlayerPrefs.SetInt("oneTimeOnly", 1);
		Constants.CurrentBalance = 1000;
		Host.Start("Weapon_Selection");
		Run("click ToggleOnSButtonPress 0", "click OnBuyButtonPressed");
		Assert.Equal("HUNTER", Text("weaponName"));
		Assert.Equal(1, PlayerPrefs.GetInt("gunStatus1"));
		Assert.False(PlayerPrefs.HasKey("gunStatus0"));
	}

	/// <summary>
	/// Each Play is a fresh process, so the second run knows of the HUNTER bought in the first only
	/// from what was saved. It shows no FirstTime, a balance of 1000 - 500 = 500 and the gun
	/// unlocked.
	/// </summary>
	[Fact]
	public void Progress_is_kept_from_one_run_of_the_game_to_the_next() {
		Play("click Play\nclick ToggleOnSButtonPress 0\nclick OnBuyButtonPressed\n");
		string printed = Play("click Play\nclick ToggleOnSButtonPress 0\nshow\n");
		Assert.DoesNotContain("FirstTime", printed);
		Assert.Contains("balance 500", printed);
		Assert.Contains("weaponName \"HUNTER\"", printed);
		Assert.Contains("weaponPrice \"UNLOCKED\"", printed);
	}

	/// <summary>One run of the game, as `dotnet run --project example` starts it, in the tests' directory.</summary>
	static string Play(string input) {
		// Closing standard input gives the game end of input after the last command. Reading all
		// output before WaitForExit keeps a full output pipe from stalling the child.
		Process game = Process.Start(new ProcessStartInfo("dotnet", "Example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
		game.StandardInput.Write(input);
		game.StandardInput.Close();
		string printed = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		return printed;
	}

	/// <summary>
	/// The S and M tabs with index v give the same results: the button groups listed in shown
	/// appear, and the range becomes first[v] to last[v] (1-4, 0-0, 5-9), with the range's first
	/// gun current.
	/// </summary>
	[Fact]
	public void Class_tabs_show_their_variants_and_set_the_range() {
		Host.Start("Weapon_Selection");
		string[] shown = { "SButtons2 MButtons1 LButtons0", "SButtons2 MButtons0 LButtons1", "SButtons0 MButtons1 LButtons2" };
		int[] first = { 1, 0, 5 }, last = { 4, 0, 9 };
		string[] names = { "HUNTER", "RANGER", "EAGLE" };
		foreach (string method in new[] { "ToggleOnSButtonPress", "ToggleOnMButtonPress" }) {
			for (int v = 0; v < 3; v++) {
				Run("click " + method + " " + v);
				foreach (string group in new[] { "S", "M", "L" }) for (int i = 0; i < 3; i++) {
					Assert.Equal(shown[v].Contains(group + "Buttons" + i), Shown(group + "Buttons" + i));
				}
				GunSelectionEconomy shop = Get<GunSelectionEconomy>("WeaponSelection");
				Assert.Equal(first[v], shop.startWeapon);
				Assert.Equal(last[v], shop.EndWeapon);
				Assert.Equal(first[v], Constants.currentWeapon);
				Assert.Equal(names[v], Text("weaponName"));
			}
		}
	}

	/// <summary>
	/// The small tab's range is 1 to 4. Next steps from 1 to 2, two more clicks reach 4, and a
	/// third stays there with Next hidden; four Prev clicks stop at 1 and hide Prev.
	/// </summary>
	[Fact]
	public void Browsing_stays_in_the_range_and_hides_the_arrows_at_its_ends() {
		Host.Start("Weapon_Selection");
		Run("click ToggleOnSButtonPress 0");
		Assert.False(Shown("Prev"));
		Run("click OnNextButtonPressed");
		Assert.Equal(2, Constants.currentWeapon);
		Assert.True(Shown("Prev") && Shown("Next"));
		Run("click OnNextButtonPressed", "click OnNextButtonPressed", "click OnNextButtonPressed");
		Assert.Equal(4, Constants.currentWeapon);
		Assert.False(Shown("Next"));
		Run("click OnPrevButtonPressed", "click OnPrevButtonPressed", "click OnPrevButtonPressed", "click OnPrevButtonPressed");
		Assert.Equal(1, Constants.currentWeapon);
		Assert.False(Shown("Prev"));
	}

	/// <summary>
	/// Gun 2 costs the whole 1000, leaving 0 saved and the gun owned and selectable. Gun 3 at 1500
	/// then opens the out-of-cash panel and stays locked.
	/// </summary>
	[Fact]
	public void Buying_a_gun_unlocks_it_with_enough_cash_and_opens_the_out_of_cash_panel_without() {
		Host.Start("Weapon_Selection");
		Run("click ToggleOnSButtonPress 0", "click OnNextButtonPressed", "click OnBuyButtonPressed");
		Assert.Equal(0, Constants.CurrentBalance);
		Assert.Equal(0, PlayerPrefs.GetFloat("CurrentBalance"));
		Assert.Equal(1, PlayerPrefs.GetInt("gunStatus2"));
		Assert.Equal("UNLOCKED", Text("weaponPrice"));
		Assert.True(Shown("Select"));
		Assert.False(Shown("Buy"));
		Run("click OnNextButtonPressed", "click OnBuyButtonPressed");
		Assert.Equal("PRICE : 1500 $", Text("weaponPrice"));
		Assert.True(Shown("outOfCashPanel"));
		Assert.Equal(0, PlayerPrefs.GetInt("gunStatus3"));
		Run("click backToWS");
		Assert.False(Shown("outOfCashPanel"));
	}

	/// <summary>
	/// The balance and gun 0's reload level are saved and the shop restarted to load them. Each
	/// upgrade costs the listed price, raises the saved stat by 1 and shows the next price: double
	/// for the first four stats, and 1800 to 2000 for reload time.
	/// </summary>
	[Fact]
	public void Upgrades_cost_more_each_time_raise_the_stat_and_stop_at_the_max() {
		Host.Start("Weapon_Selection");
		PlayerPrefs.SetFloat("CurrentBalance", 10000);
		PlayerPrefs.SetFloat("GunReloadTime0", 8);
		Host.Start("Weapon_Selection");
		string[] keys = { "GunRange0", "GunDamage0", "GunClipSize0", "GunZoom0", "GunReloadTime0" };
		int[] price = { 275, 250, 300, 225, 1800 }, next = { 550, 500, 600, 450, 2000 };
		float balance = 10000;
		for (int i = 0; i < 5; i++) {
			Assert.Equal(price[i].ToString(), Text("upgradePrice" + i));
			float bar = Get<Image>("upgradeBarImage" + i).fillAmount, saved = PlayerPrefs.GetFloat(keys[i]);
			Run("click upgrade " + i);
			balance -= price[i];
			Assert.Equal(balance, Constants.CurrentBalance);
			Assert.Equal(balance, PlayerPrefs.GetFloat("CurrentBalance"));
			Assert.Equal(next[i].ToString(), Text("upgradePrice" + i));
			Assert.Equal(saved + 1, PlayerPrefs.GetFloat(keys[i]));
			Assert.True(Get<Image>("upgradeBarImage" + i).fillAmount > bar);
			Assert.True(Get<Button>("upgradeButtons" + i).interactable);
		}
		// The loop spent 275 + 250 + 300 + 225 + 1800 = 2850, leaving 7150. A second reload
		// upgrade at 2000 takes the level from 9 to 10, fills the bar, disables the button and
		// leaves 5150.
		Run("click upgrade 4");
		Assert.Equal(1, Get<Image>("upgradeBarImage4").fillAmount);
		Assert.False(Get<Button>("upgradeButtons4").interactable);
		// A clip size saved at 10 is already full, so its button is disabled, the click is
		// refused, and neither the balance nor the stat changes.
		PlayerPrefs.SetFloat("GunClipSize0", 10);
		Host.Start("Weapon_Selection");
		Assert.Contains("disabled", Run("click upgrade 2"));
		Assert.Equal(balance - 2000, Constants.CurrentBalance);
		Assert.Equal(10, PlayerPrefs.GetFloat("GunClipSize0"));
		// 100 is below range's next price of 550, so the click opens the out-of-cash panel and the
		// range stays at the 1 it reached in the loop.
		Constants.CurrentBalance = 100;
		Run("click upgrade 0");
		Assert.True(Shown("outOfCashPanel"));
		Assert.Equal(1, PlayerPrefs.GetFloat("GunRange0"));
	}

	/// <summary>
	/// Selecting the bought HUNTER makes weapon 1 the primary with range 100 and damage 20. It also
	/// fills the secondary with range 120, damage 25 and reload 4, and opens level selection.
	/// </summary>
	[Fact]
	public void Select_fills_both_weapon_slots_and_Back_and_Escape_leave_the_shop() {
		Host.Start("Weapon_Selection");
		Run("click ToggleOnSButtonPress 0", "click OnBuyButtonPressed", "click OnSelectButtonPressed");
		Assert.Equal(1, Constants.selectedWeapon);
		Assert.Equal(100, Constants.PrimaryWeaponRange);
		Assert.Equal(20, Constants.PrimaryWeaponDamage);
		Assert.Equal(120, Constants.SecondaryWeaponRange);
		Assert.Equal(25, Constants.SecondaryWeaponDamage);
		Assert.Equal(4, Constants.SecondaryWeaponReloadTime);
		Assert.Equal("Level_Selection", Scene);
		Leads("Weapon_Selection", "click OnBackButtonPressed", "Main_Menu");
		Leads("Weapon_Selection", "key Escape", "Main_Menu");
	}

	/// <summary>
	/// The store answers unpaid, so the balance stays 1000 and the box closes. Cancel closes it
	/// too, and item 5 opens no box at all.
	/// </summary>
	[Fact]
	public void Cash_packs_ask_the_store_which_answers_unpaid() {
		Host.Start("Weapon_Selection");
		Run("click Shop", "click buyItem 2");
		Assert.True(Shown("shopPanel") && Shown("BuyConfirmationBox"));
		string printed = Run("click buySelectedItem");
		Assert.Contains("Store: cash_pile2 was not paid for", printed);
		Assert.Equal(1000, Constants.CurrentBalance);
		Assert.False(Shown("BuyConfirmationBox"));
		Run("click buyItem 4", "click CancelBuyingSelectedItem");
		Assert.False(Shown("BuyConfirmationBox"));
		Run("click buyItem 5");
		Assert.False(Shown("BuyConfirmationBox"));
	}

	/// <summary>
	/// The first visit saves MaxLevel 1, so level 2 shows its lock, and selecting it opens LockBG
	/// without changing currentLevel.
	/// </summary>
	[Fact]
	public void Level_selection_opens_only_unlocked_levels() {
		Host.Start("Level_Selection");
		Assert.Equal(1, PlayerPrefs.GetInt("MaxLevel"));
		Assert.False(Shown("lockImage0"));
		Assert.True(Shown("lockImage1"));
		Run("click SelectLevel 2");
		Assert.True(Shown("LockBG"));
		Assert.Equal(1, Constants.currentLevel);
		Run("click ok");
		Assert.False(Shown("LockBG"));
		PlayerPrefs.SetInt("MaxLevel", 3);
		Host.Start("Level_Selection");
		// SelectLevel takes a 1-based level and the images are 0-based. With MaxLevel 3 the
		// highlight starts on SelectedImage2, and SelectLevel 2 moves it to SelectedImage1, shows
		// sprite 1 and sets currentLevel 2.
		Assert.True(Shown("SelectedImage2"));
		Run("click SelectLevel 2");
		Assert.False(Shown("SelectedImage2"));
		Assert.True(Shown("SelectedImage1"));
		Assert.Equal("levelImageSprites1", Get<Image>("levelImage").sprite.name);
		Assert.Equal(2, Constants.currentLevel);
		Run("click Select");
		Assert.Equal("Objective", Scene);
		Leads("Level_Selection", "click Back", "Weapon_Selection");
		Leads("Level_Selection", "key Escape", "Weapon_Selection");
	}

	/// <summary>
	/// After 0.45 s the level 2 briefing has typed five characters. skip shows the whole text and
	/// the OK button, the text still begins the same a second later, OK starts Scene2, and Escape
	/// returns to level selection.
	/// </summary>
	[Fact]
	public void Briefing_types_the_objective_skips_to_it_and_starts_the_level() {
		Constants.currentLevel = 2;
		Host.Start("Objective");
		Run("wait 0.45");
		Assert.Equal("A SMA", Text("ObjectiveText"));
		Assert.False(Shown("okButton"));
		Run("click skip");
		Assert.StartsWith("A SMALL TOWN GANGSTER 'TUCO'", Text("ObjectiveText"));
		Assert.True(Shown("okButton"));
		Run("wait 1");
		Assert.StartsWith("A SMALL TOWN GANGSTER 'TUCO'", Text("ObjectiveText"));
		Run("click ok");
		Assert.Equal("Scene2", Scene);
		Leads("Objective", "key Escape", "Level_Selection");
	}
}
