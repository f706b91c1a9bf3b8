// The console host: it does the engine's part of the game and no more. It builds each scene that
// the scripts load, in code, runs frames of 0.02 s, and turns typed commands into the input that
// Unity would pass to the scripts (button clicks, keys, touches, hits).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Main reads one command a line until the input ends or a script calls Application.Quit. Run
/// follows each command that changes the scene with one frame, so the scripts react before the next
/// command is read.
/// </summary>
public static class Host {
	public const float FrameTime = 0.02f;
	/// <summary>
	/// Indexed by level minus one, so Scene1 shows the first name and Scene10 the last; the ten
	/// entries match the ten levels that Start registers.
	/// </summary>
	static readonly string[] TargetNames = { "ROCKY", "TUCO", "RON", "JESSY", "RUSSEL", "STEVE X", "VICTOR", "DECO", "CREED", "AXE & MAX" };
	/// <summary>
	/// WeaponSelection writes one name into each of the shop's slots 0 to 9, so the shop's arrays
	/// must already hold at least ten entries.
	/// </summary>
	static readonly string[] GunNames = { "RANGER", "HUNTER", "VIPER", "FALCON", "COBRA", "EAGLE", "RAPTOR", "TITAN", "GHOST", "REAPER" };
	/// <summary>The methods whose buttons the scripts hold and show, hide or disable, with the field of that button.</summary>
	static readonly Dictionary<string, string> Buttons = new Dictionary<string, string> {
		{ "OnSelectButtonPressed", "Select" }, { "OnBuyButtonPressed", "Buy" }, { "OnNextButtonPressed", "Next" }, { "OnPrevButtonPressed", "Prev" },
		{ "upgrade", "upgradeButtons" }, { "ok", "okButton" }, { "skip", "skipButton" }, { "Select", "SelectButton" },
		{ "EnterVehicle", "EnterVehicleMode" }, { "EnterFPS", "EnterFPSMode" } };

	public static void Main() {
		Start("Main_Menu");
		string line;
		// Engine.quit is set by Application.Quit, and ReadLine gives null at the end of input;
		// either one ends the loop.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Echoing the command makes the output read as a transcript, with each command above
			// what it caused.
			Console.WriteLine("> " + line);
			Run(line);
		}
	}

	/// <summary>Registers the scene builders and loads the scene.</summary>
	public static void Start(string scene) {
		Engine.Register("Main_Menu", () => Fill(Script<MainMenuScript>("MainMenu")));
		Engine.Register("Weapon_Selection", WeaponSelection);
		Engine.Register("Level_Selection", () => Fill(Script<LevelSelectionScript>("LevelSelection")));
		Engine.Register("Objective", () => Fill(Script<ObjectiveScript>("Objective")));
		for (int i = 1; i <= 10; i++) {
			// Each lambda captures its own copy of the level. Capturing i would give every scene
			// the value the loop ends with, 11.
			int level = i;
			Engine.Register("Scene" + level, () => Level(level));
		}
		Engine.Load(scene);
		// Load builds the scene and runs Awake and Start; this frame runs its first Update, so the
		// menu is in its shown state before the first command.
		Engine.Frame(FrameTime);
	}

	public static void Run(string line) {
		// Empty entries are dropped, so "click  ok" with two spaces still gives two words.
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (a.Length == 0 ? "" : a[0]) {
			case "": return;
			// The optional second word becomes the argument of a one-parameter method, as in
			// "click upgrade 1".
			case "click": Click(a[1], a.Length > 2 ? a[2] : null); break;
			// Key, touch and wait run their own frames and return, which skips the extra frame at
			// the end of the switch.
			case "key": Frame(Enum.Parse<KeyCode>(a[1])); return;
			// The four numbers are x and y of the touch, then its movement since the last frame.
			case "touch": Frame(KeyCode.None, new Touch { position = new Vector2(F(a[1]), F(a[2])), deltaPosition = new Vector2(F(a[3]), F(a[4])) }); return;
			case "wait":
				// The seconds are turned into whole frames: "wait 1" gives 1 / 0.02 = 50 frames. A
				// script that quits stops the wait early.
				for (int n = (int)Math.Round(F(a[1]) / FrameTime); n > 0 && !Engine.quit; n--) Frame();
				return;
			// With a third word, that number is passed as a float; without one, the message is
			// sent with no argument.
			case "send": Find(a[1]).transform.SendMessage(a[2], a.Length > 3 ? (object)F(a[3]) : null); break;
			case "set":
				// An unknown field name leaves f null, and the resulting exception is caught and
				// printed below. The text is converted to the field's own type, such as int or
				// bool.
				FieldInfo f = typeof(Constants).GetField(a[1]);
				f.SetValue(null, Convert.ChangeType(a[2], f.FieldType, CultureInfo.InvariantCulture));
				break;
			case "move": Find(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); break;
			case "slide": Find(a[1]).GetComponent<Slider>().value = F(a[2]); break;
			case "headshot": Headshot(Find(a[1]), a.Length > 2 ? F(a[2]) : 100); break;
			case "show": Show(); return;
			default: Console.WriteLine("Unknown command: " + a[0]); return;
			}
			// Reached only by commands that change state without running a frame themselves.
			Frame();
		} catch (Exception e) {
			// Reflection wraps a script's exception in another one, so the inner message is the
			// one that names the real cause.
			Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
		}
	}

	/// <summary>One frame; when it loads a scene, the new scene's first frame runs too, as it is drawn before the next input.</summary>
	static void Frame(KeyCode key = KeyCode.None, params Touch[] touches) {
		// Engine.Frame returns true when a scene was loaded at its end. The second frame gives the
		// new scene its Start and first Update before the next command.
		if (Engine.Frame(FrameTime, key, touches)) Engine.Frame(FrameTime);
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse with a dot, whatever the machine's locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>The scene's object of that name, shown or hidden.</summary>
	public static GameObject Find(string name) {
		// Inactive objects are searched too. When two objects share a name, the first in the
		// engine's list is returned.
		return Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("No object named " + name);
	}

	/// <summary>
	/// What a button's OnClick does: calls the public method of that name on a script of the scene,
	/// unless the script holds that button and it is hidden or disabled.
	/// </summary>
	static void Click(string method, string number) {
		// Only scripts on active objects can be clicked. The list is copied first because the
		// invoked method may create or destroy objects.
		foreach (MonoBehaviour s in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray()) {
			// A method matches by name and by parameter count: none without a number, one with a
			// number. The first script in scene order that matches is the one called.
			MethodInfo m = s.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (number == null ? 0 : 1));
			if (m == null) continue;
			// The number text is converted to the parameter's type, so "2" becomes int 2 for an
			// int parameter.
			object[] args = number == null ? null : new[] { Convert.ChangeType(number, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			// Methods not in Buttons, or scripts without that field, give no button, and the
			// method is called unchecked.
			object field = Buttons.TryGetValue(method, out string name) ? s.GetType().GetField(name)?.GetValue(s) : null;
			// For an array of buttons, the click's argument picks the element, so "click upgrade
			// 1" checks upgradeButtons[1].
			Button button = field is Button[] row ? row[(int)args[0]] : field as Button;
			// A Unity Object converts to false when it is null or destroyed. A button that exists
			// but is hidden or not interactable blocks the call, as a real click would.
			if (button && !(button.gameObject.activeInHierarchy && button.interactable)) {
				Console.WriteLine("The button " + button.gameObject.name + " is " + (button.gameObject.activeInHierarchy ? "disabled" : "hidden") + ": nothing is pressed");
				return;
			}
			m.Invoke(s, args);
			return;
		}
		Console.WriteLine("Nothing to click: " + method);
	}

	/// <summary>What the first-person kit's weapon does on a headshot: hands the hit on the NPC to PlayerHeadShot.</summary>
	static void Headshot(GameObject npc, float damage) {
		// This uses the first object that has a PlayerHeadShot. If there is none, First throws and
		// Run prints the error.
		PlayerHeadShot shooter = Engine.Objects.Select(o => o.GetComponent<PlayerHeadShot>()).First(s => s);
		Vector3 from = shooter.transform.position;
		// These counters are set before the hit, so that applyHeadShot already sees the shot
		// counted.
		Constants.headShotFired = true;
		Constants.headShots++;
		// The hit carries only the NPC's collider. The direction is the unit vector from shooter
		// to NPC: an NPC 30 units to the side and 70 ahead gives about (0.39, 0, 0.92).
		shooter.applyHeadShot(new RaycastHit { collider = npc.GetComponent<Collider>() }, damage, (npc.transform.position - from).normalized, from, shooter.transform, true);
	}

	static void Show() {
		Console.WriteLine("Scene " + Application.loadedLevelName + ", balance " + Constants.CurrentBalance);
		// Each active object is printed with just the parts it has: text, fill, button state,
		// position, camera turn, hit points, weapon stats and slider value.
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy)) {
			string s = "  " + o.name;
			if (o.GetComponent<Text>()) s += " \"" + o.GetComponent<Text>().text + "\"";
			if (o.GetComponent<Image>()) s += " fill " + o.GetComponent<Image>().fillAmount;
			if (o.GetComponent<Button>()) s += o.GetComponent<Button>().interactable ? " interactable" : " disabled";
			if (o.GetComponent<Collider>()) s += " at " + o.transform.position;
			if (o.GetComponent<Camera>()) s += " turned " + o.transform.localEulerAngles;
			// An NPC's hit points are used first; the player's are used only when there is no
			// NPCDamage.
			float? hp = o.GetComponent<NPCDamage>()?.hitPoints ?? o.GetComponent<FPSPlayer>()?.hitPoints;
			if (hp != null) s += " hp " + hp;
			WeaponBehavior w = o.GetComponent<WeaponBehavior>();
			// Only weapons the player owns show their stats, as set from the shop's upgrades.
			if (w && w.haveWeapon) s += " range " + w.range + " damage " + w.damage + " clip " + w.bulletsPerClip + " zoom " + w.zoomFOV + " reload " + w.reloadTime;
			if (o.GetComponent<Slider>()) s += " value " + o.GetComponent<Slider>().value;
			Console.WriteLine(s);
		}
		// Only level scenes have a LevelObjective, so the kill counters are printed in levels
		// only.
		if (Engine.Objects.Any(o => o.GetComponent<LevelObjective>()))
			Console.WriteLine("Kills " + Constants.killsInLevl + ", main kills " + Constants.mainKillsInLevl + ", headshots " + Constants.headShots + ", target completed " + Constants.targetCompleted);
	}

	/// <summary>
	/// The position is copied before parenting and the local rotation is zeroed, so the child
	/// starts at its parent's origin, facing the parent's way.
	/// </summary>
	static GameObject Child(string name, GameObject parent) {
		GameObject g = new GameObject(name);
		if (parent) {
			g.transform.position = parent.transform.position;
			g.transform.parent = parent.transform;
			g.transform.localEulerAngles = Vector3.zero;
		}
		return g;
	}

	static T Script<T>(string name) where T : MonoBehaviour { return new GameObject(name).AddComponent<T>(); }

	/// <summary>
	/// Gives the script's empty public fields what the inspector would: an object named after the
	/// field, a child of the script's object (arrays filled to their length), and an AudioSource.
	/// </summary>
	static T Fill<T>(T script) where T : MonoBehaviour {
		// Only public instance fields whose type, or element type, derives from UnityEngine.Object
		// are filled. Fields already set are kept, so callers set a field before Fill to choose
		// its object.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (!typeof(Object).IsAssignableFrom(t)) continue;
			if (f.FieldType.IsArray) {
				Array a = (Array)f.GetValue(script);
				// Arrays must already be allocated by the script. Each empty slot gets an object
				// named after the field and index, such as "Guns0".
				for (int i = 0; i < a.Length; i++) if ((Object)a.GetValue(i) == null) a.SetValue(Make(t, f.Name + i, script.gameObject), i);
			} else if ((Object)f.GetValue(script) == null) f.SetValue(script, Make(t, f.Name, script.gameObject));
		}
		// The AudioSource lets scripts that look for a sound source on their own object find one.
		if (!script.GetComponent<AudioSource>()) script.gameObject.AddComponent<AudioSource>();
		return script;
	}

	static Object Make(Type t, string name, GameObject parent) {
		// Assets such as clips and sprites are created on their own, outside the scene.
		// GameObjects and components get a new child object.
		if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) {
			Object asset = (Object)Activator.CreateInstance(t);
			asset.name = name;
			return asset;
		}
		GameObject g = Child(name, parent);
		// A Transform comes with every GameObject, so it is returned rather than added.
		return t == typeof(GameObject) ? g : t == typeof(Transform) ? g.transform : g.AddComponent(t);
	}

	/// <summary>The shop, with its ten guns: gun 0 unlocked, the others for sale.</summary>
	static void WeaponSelection() {
		GameObject canvas = new GameObject("WeaponSelection");
		canvas.AddComponent<Canvas>();
		GunSelectionEconomy shop = canvas.AddComponent<GunSelectionEconomy>();
		for (int i = 0; i < 10; i++) {
			shop.gunName[i] = GunNames[i];
			shop.gunlockedStatus[i] = i == 0;
			// Gun i costs 500 times i, so gun 0 is free and gun 3 costs 1500.
			shop.gunPrice[i] = 500 * i;
			// Stats grow with the index: gun 2 deals 30 to 80 damage over a range of 140 to 240.
			shop.minDamage[i] = 20 + 5 * i;
			shop.maxDamage[i] = 70 + 5 * i;
			shop.minRange[i] = 100 + 20 * i;
			shop.maxRange[i] = 200 + 20 * i;
			shop.minClipSize[i] = 5;
			shop.maxClipSize[i] = 15;
			// Zoom and reload time improve as they fall, so their max is below their min.
			shop.minZoom[i] = 40;
			shop.maxZoom[i] = 20;
			shop.minReloadTime[i] = 4;
			shop.maxReloadTime[i] = 2;
		}
		// Set before Fill so the shop uses this handler, not an empty child object.
		shop.purchaseHandler = new GameObject("purchaseHandler");
		shop.purchaseHandler.AddComponent<PurchaseHandler>();
		Fill(shop);
		ToggleButtons tabs = Script<ToggleButtons>("WeaponClassTabs");
		// Set before Fill so the tabs work on the shop's canvas instead of a new one.
		tabs.mainCanvas = canvas.GetComponent<Canvas>();
		Fill(tabs);
	}

	/// <summary>"Scene1" to "Scene10" share one layout: the level's menus and goals, the player, the NPCs and a car.</summary>
	static void Level(int level) {
		GameObject manager = new GameObject("LevelManager");
		SceneInputManager menus = Fill(manager.AddComponent<SceneInputManager>());
		// The value passed in is ignored, because setSensitivity takes no argument and reads the
		// slider itself.
		menus.SensitivitySlider.onValueChanged = v => menus.setSensitivity();
		// LevelCompletedBG exists only after Fill(menus) has made it, so this line must come after
		// that call.
		Fill(menus.LevelCompletedBG.AddComponent<LevelPrizeCalculation>());
		LevelObjective goals = manager.AddComponent<LevelObjective>();
		goals.TotalKills = 2;
		goals.TotalMajorKills = 1;
		goals.TotalTime = 2;
		Fill(goals);
		ShowObjectivePanel card = manager.AddComponent<ShowObjectivePanel>();
		// Level 1 shows "ROCKY", level 10 "AXE & MAX".
		card.Name = TargetNames[level - 1];
		card.rank = "MAIN TARGET";
		Fill(card);
		// Fill made these as children of the manager. Moving them under the panel lets hiding the
		// panel hide them too.
		foreach (Component c in new Component[] { card.photo, card.targetNameText, card.RankText, card.KillReward }) c.transform.parent = card.panel.transform;

		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<FPSPlayer>();
		// The radius feeds the engine's trigger test, which compares the distance between centres
		// with the sum of the radii.
		player.AddComponent<CapsuleCollider>().radius = 1;
		GameObject cam = new GameObject("MainCamera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothRotationScript>();
		// SelectWeapon's Guns are filled first; each gun then gets the WeaponBehavior that the
		// shop's stats are applied to.
		foreach (GameObject gun in Fill(player.AddComponent<SelectWeapon>()).Guns) gun.AddComponent<WeaponBehavior>();
		ChangeSniperScope scope = Fill(player.AddComponent<ChangeSniperScope>());
		PlayerHeadShot shot = Fill(player.AddComponent<PlayerHeadShot>());
		shot.headShot.AddComponent<BulletMovement>();
		// The bullet and blood effect start hidden and are shown only by a headshot.
		shot.headShot.SetActive(false);
		shot.bloodSplash.SetActive(false);
		player.AddComponent<ShowHeadShotBadge>().headShot = shot.headShotBadge;

		// A trigger 10 units ahead of the main target, at (30, 0, 80), for the target to walk to.
		GameObject npcTarget = Thing("NPCTarget", 30, 80, true);
		npcTarget.tag = "NPCTarget";
		GameObject target = Npc("Target", 30, 70);
		target.AddComponent<mainTargetIdentifier>();
		target.AddComponent<mainTargetAI>();
		target.AddComponent<MoveToTarget>().target = npcTarget;
		Guard("Guard1", 0, player);
		Guard("Guard2", 40, player);
		// The friendly NPC, the target zone and the package tagged "target" sit on the left side,
		// near x = -30.
		Thing("Friendly", -20, 70, false).AddComponent<FriendlyDamage>();
		Thing("TargetZone", -30, 70, true).AddComponent<TargerTriggerChecker>();
		Thing("Package", -30, 80, false).tag = "target";

		GameObject car = Thing("Car", -30, 30, false);
		GameObject vehicles = new GameObject("VehicleManager");
		vehicles.AddComponent<VehicleManager>().vehicles = new[] { car };
		vehicles.AddComponent<VehicleStandardInput>();
		vehicles.AddComponent<CarHealth>();
		GameObject map = new GameObject("MiniMap");
		map.AddComponent<bl_MiniMap>();
		map.AddComponent<bl_MMCompass>();
		FPSVehicleSwitch driving = new GameObject("VehicleSwitch").AddComponent<FPSVehicleSwitch>();
		driving.crossHair = new GameObject("Crosshair(Clone)");
		driving.miniMap = map;
		driving.Scope = scope.SniperScope;
		driving.FPSPlayer = player;
		driving.FPSCamera = cam;
		driving.vehicleManager = vehicles;
		// The vehicle camera starts hidden and is meant for driving only.
		Fill(driving).vehicleCam.gameObject.SetActive(false);
	}

	static GameObject Thing(string name, float x, float z, bool trigger) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, 0, z);
		g.AddComponent<Collider>().isTrigger = trigger;
		return g;
	}

	static GameObject Npc(string name, float x, float z) {
		GameObject npc = new GameObject(name) { layer = 9 };
		npc.transform.position = new Vector3(x, 0, z);
		// NPCDamage is filled before the other components are added, so its object fields get new
		// children, not these components.
		Fill(npc.AddComponent<NPCDamage>());
		npc.AddComponent<NavMeshAgent>();
		npc.AddComponent<Animation>();
		npc.AddComponent<Rigidbody>();
		npc.AddComponent<CapsuleCollider>();
		npc.AddComponent<SelectAIMode>();
		return npc;
	}

	/// <summary>A guard facing the player's side, patrolling three waypoints 4 units apart.</summary>
	static void Guard(string name, float x, GameObject player) {
		GameObject guard = Npc(name, x, 40);
		guard.transform.rotation = Quaternion.Euler(0, 180, 0);
		GameObject path = new GameObject(name + "Path");
		path.transform.position = guard.transform.position;
		path.AddComponent<PathManager>();
		// The waypoints lie 4 units apart along z from the guard's start: Guard2 gets (40, 0, 40),
		// (40, 0, 44) and (40, 0, 48).
		for (int i = 0; i < 3; i++) Child("Waypoint" + i, path).transform.position = new Vector3(x, 0, 40 + 4 * i);
		guard.AddComponent<hoMove>().path2 = path.GetComponent<PathManager>();
		NavMeshTarget ai = guard.AddComponent<NavMeshTarget>();
		// The guard sees the player within 35 units and shoots within 15, taking 10 hit points a
		// shot.
		ai.PlayerDetectionDistance = 35;
		ai.PlayerShootDistance = 15;
		ai.hitDamageToPlayer = 10;
		ai.player = player;
		ai.playerLookAtPosition = player;
		// The muzzle flash starts hidden and is shown only while the guard fires.
		Fill(ai).muzzleFlash.SetActive(false);
		// The shoot point's sweep turns it 93 degrees from where it starts, so it starts 45 to the left.
		ai.ShootPoint.transform.localEulerAngles = new Vector3(0, -45, 0);
	}
}
