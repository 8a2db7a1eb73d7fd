// The host's part of the Unity player: builds the eight scenes in code (placeholder
// objects only, no art), holds each scene's buttons and the script calls they make, and runs a
// user's commands (tap, hold, release, key, tilt, turn, frames, show).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Keeps the loaded scene's button tables and the steering state. Each load empties the tables
/// through Scene and the builder refills them, then Run looks commands up in them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Maps a button name to its tap action. Btn fills it while a scene builds, so it only ever
	/// holds the loaded scene's buttons.
	/// </summary>
	static readonly Dictionary<string, Action> taps = new Dictionary<string, Action>();
	/// <summary>
	/// Maps a name to the pair run on press and on release. It is filled by Hold and, in
	/// game_scene, by the img_wheel entry.
	/// </summary>
	static readonly Dictionary<string, (Action down, Action up)> holds = new Dictionary<string, (Action, Action)>();
	/// <summary>
	/// Engine.AddScene appends, so without this flag each restart through Start would add another
	/// eight entries to Engine's scene list.
	/// </summary>
	static bool registered;
	/// <summary>
	/// The SteeringWheel built by the latest game_scene load. Turn and Pointer read it, and "turn"
	/// checks Here("img_wheel") first so they only run while that scene is up.
	/// </summary>
	static SteeringWheel wheel;
	/// <summary>Where the pointer is round img_wheel's centre, in degrees anticlockwise from its right.</summary>
	static float pointer;

	// The map's cities, named as EndlessCore's routes table writes them, and its roads, all pairs of that table.
	static readonly string[] cities = { "Brest", "Rennes", "Nantes", "Le Mans", "Orleans", "Angers" };
	/// <summary>
	/// Each road is two city names joined by ':'. MapScene links both ends, so one entry works both
	/// ways. Every name must appear in cities, or the lookup in MapScene throws while the map
	/// builds.
	/// </summary>
	static readonly string[] roads = { "Brest:Rennes", "Rennes:Nantes", "Rennes:Le Mans", "Orleans:Le Mans", "Angers:Orleans" };

	/// <summary>Starts the game afresh: registers the scenes once, loads init, whose first frame loads title, and runs title's first frame.</summary>
	public static void Start()
	{
		if (!registered)
		{
			// The order is the build order: LoadFirstScene loads index 0, so init must come first,
			// and Application.LoadLevel(int) counts from here.
			Scene("init", InitScene);
			Scene("title", TitleScene);
			Scene("garage", GarageScene);
			Scene("shop", ShopScene);
			Scene("map", MapScene);
			Scene("options", OptionsScene);
			Scene("select", SelectScene);
			Scene("game_scene", GameScene);
			registered = true;
		}
		Engine.LoadFirstScene();
		// If this frame queues a load, EndFrame at its end performs it and sets Engine.fresh, so
		// FirstFrame below runs the new scene's Starts.
		Engine.Frame(0.02f);
		FirstFrame();
	}

	/// <summary>A scene that loaded during a command runs its first frame before the next command, as in the player, where Starts run before any tap.</summary>
	static void FirstFrame()
	{
		// Frame clears fresh first, so at most one extra frame runs here. A load queued by that
		// frame leaves fresh set, and the scene is not started until a later command.
		if (Engine.fresh && !Engine.quit) Engine.Frame(0.02f);
	}

	/// <summary>The input has ended: a game that has not quit is closed as closing the app does.</summary>
	public static void End()
	{
		// Application.Quit also sends OnApplicationQuit and saves PlayerPrefs to playerprefs.txt.
		// The check keeps that from happening twice after an in-game quit.
		if (!Engine.quit) Application.Quit();
	}

	/// <summary>
	/// Engine's DoLoad removes the old scene's objects and then calls this, so the tables are
	/// cleared before the new builder's Btn and Hold calls refill them.
	/// </summary>
	static void Scene(string name, Action build) => Engine.AddScene(name, () =>
	{
		taps.Clear();
		holds.Clear();
		build();
	});

	public static void Run(string line)
	{
		// Splits into at most two parts, so the argument keeps its spaces. For example, "tap Le
		// Mans" gives the command "tap" and the argument "Le Mans".
		string[] words = line.Trim().Split(' ', 2);
		// With no argument this is empty, so a bare "frames" fails in int.Parse and is reported by
		// the catch below.
		string arg = words.Length > 1 ? words[1] : "";
		try
		{
			switch (words[0])
			{
				// A blank line does nothing, but FirstFrame below still runs.
				case "":
					break;
				case "tap":
					if (Here(arg, taps))
					{
						taps[arg]();
						// A tap happens between frames, so EndFrame makes its destroys and any
						// queued load take effect now, as the end of a player frame would.
						Engine.EndFrame();
					}
					break;
				case "hold":
					// Hold and release call no EndFrame; their effect appears in the frames that
					// follow.
					if (Here(arg, holds)) holds[arg].down();
					break;
				case "release":
					if (Here(arg, holds)) holds[arg].up();
					break;
				case "key":
					// Enum.Parse is case-sensitive here; the key counts as down only during the
					// next Frame.
					Engine.PressKey(Enum.Parse<KeyCode>(arg));
					break;
				case "turn":
					// The invariant culture makes "12.5" parse the same under any system locale. A
					// negative value turns left.
					if (Here("img_wheel", holds)) Turn(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "tilt":
					// Only x is set, and the value stays until the next tilt command.
					Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0);
					break;
				case "frames":
					// Stops early once the game quits, so "frames 50" ends with the frame in which
					// Application.Quit ran.
					for (int i = int.Parse(arg); i > 0 && !Engine.quit; i--) Engine.Frame(0.02f);
					break;
				case "show":
					Show();
					break;
				default:
					// Lines whose first word starts with '#' are skipped without a message.
					if (!words[0].StartsWith("#")) Console.WriteLine("unknown command: " + line);
					break;
			}
			// Runs after every command that did not throw, show and unknown lines included.
			FirstFrame();
		}
		catch (Exception e)
		{
			// A bad number, an unknown key, or a script method that throws during a tap is written
			// as type and message, and the loop goes on; FirstFrame is then skipped for this line.
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
	}

	static bool Here<T>(string name, Dictionary<string, T> buttons)
	{
		// A name must be in the table and its object must be returned by GameObject.Find;
		// otherwise it is refused like an unknown name.
		if (buttons.ContainsKey(name) && GameObject.Find(name) != null) return true;
		Console.WriteLine("no button " + name + " here");
		return false;
	}

	/// <summary>Presses img_wheel and drags the pointer round its centre by the degrees, clockwise as a driver turns right, in steps of 5° at most.</summary>
	static void Turn(float degrees)
	{
		holds["img_wheel"].down();
		// Steps are equal and at most 5°. For example, turn 12 gives Ceiling(2.4) = 3 steps of 4°,
		// and turn 0 gives no drag, only the press.
		int steps = (int)Math.Ceiling(Math.Abs(degrees) / 5);
		for (int i = 0; i < steps; i++)
		{
			// Subtracting makes a positive argument clockwise because pointer counts
			// anticlockwise. The wheel stays pressed afterwards until "release img_wheel", and the
			// angle adds up across turns.
			pointer -= degrees / steps;
			wheel.OnDrag(Pointer());
		}
	}

	/// <summary>
	/// The pointer sits 100 units from the wheel's position: at 0° it is 100 to the right, and at
	/// 90° it is 100 above.
	/// </summary>
	static PointerEventData Pointer() => new PointerEventData
	{
		position = (Vector2)wheel.transform.position + new Vector2((float)Math.Cos(pointer * Math.PI / 180), (float)Math.Sin(pointer * Math.PI / 180)) * 100
	};

	/// <summary>The scene, the buttons tap, hold and release accept, its active texts, toggles, images and bars, the sounds since the last show, and in game_scene the tagged objects ahead.</summary>
	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		GameObject[] active = Engine.Active().ToArray();
		// Only names found in the tables are listed, in object order; two active objects sharing a
		// name would show it twice.
		Console.WriteLine("buttons: " + string.Join(" ", active.Select(g => g.name).Where(n => taps.ContainsKey(n) || holds.ContainsKey(n))));
		foreach (GameObject go in active)
		{
			Text text = go.GetComponent<Text>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			Toggle toggle = go.GetComponent<Toggle>();
			Image image = go.GetComponent<Image>();
			// The Fuel value is used if present; Power is read only when the object has no Fuel,
			// since ?. gives null for a missing component.
			float? fill = go.GetComponent<Fuel>()?.fuel ?? go.GetComponent<Power>()?.power;
			if (text != null && text.enabled) Console.WriteLine(go.name + ": " + text.text.Replace("\n", " | "));
			if (mesh != null) Console.WriteLine(go.name + ": " + mesh.text);
			if (toggle != null) Console.WriteLine(go.name + ": " + (toggle.isOn ? "on" : "off"));
			// Images print as parent/name because the map's padlock and car images repeat under
			// every city, e.g. "Brest/padlock". An image with no parent prints as "/name".
			if (image != null && image.enabled) Console.WriteLine(go.transform.parent?.gameObject.name + "/" + go.name);
			// Prints two decimals in the invariant culture, so a fuel of 0.456 prints "img_fuel:
			// 0.46".
			if (fill != null) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1:0.00}", go.name, fill));
		}
		foreach (string sound in Engine.played) Console.WriteLine("sound: " + sound);
		// Clearing the list means each show reports only the sounds since the previous show.
		Engine.played.Clear();
		if (Application.loadedLevelName != "game_scene") return;
		// Leaves out untagged objects such as markers and road pieces, and any whose world z is 3
		// or less.
		foreach (GameObject go in Engine.Active().Where(g => g.tag != "Untagged" && g.transform.position.z > 3).ToArray())
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} x {1:0.0} z {2:0.0}", go.tag, go.transform.position.x, go.transform.position.z));
		}
	}

	/// <summary>
	/// The parameters come in the order x, z, y, so Obj("CoM", null, -9, 5, 0.5f) places it at x
	/// -9, y 0.5, z 5.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float z = 0, float y = 0)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent?.transform);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject UI(string name, GameObject parent, params Type[] types)
	{
		// Every UI object gets a RectTransform ahead of the listed component types.
		var go = new GameObject(name, types.Prepend(typeof(RectTransform)).ToArray());
		go.transform.SetParent(parent?.transform);
		return go;
	}

	static Text Txt(string name, GameObject parent, string text = "")
	{
		Text t = UI(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	static GameObject Btn(string name, GameObject parent, Action tap)
	{
		// Registering a name again replaces its action, so each name has one action per scene.
		taps[name] = tap;
		return UI(name, parent);
	}

	static void Hold(string name, GameObject parent, Action down, Action up)
	{
		holds[name] = (down, up);
		UI(name, parent);
	}

	/// <summary>
	/// Builds a trigger box: width on x, 1 on y, length on z. Engine reports an overlap when, on
	/// every axis, the centres are closer than half the summed sizes. Boxes under one root never
	/// trigger each other.
	/// </summary>
	static GameObject Box(string name, float width, float length, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent);
		go.tag = tag;
		go.AddComponent<Collider>().size = new Vector3(width, 1, length);
		return go;
	}

	/// <summary>txt_loading (hidden), LoadingFetching with the back key on, and a back button where the screen has one.</summary>
	static LoadingFetching Loading(GameObject canvas, string back, bool button = true)
	{
		Txt("txt_loading", canvas, "loading...").enabled = false;
		LoadingFetching lf = Obj("LoadingFetching").AddComponent<LoadingFetching>();
		lf.process_back_button = true;
		lf.scene_to_go_back = back;
		// Title and game_scene pass false, so they have the back key but no btn_back.
		if (button) Btn("btn_back", canvas, lf.LoadPreviousScene);
		return lf;
	}

	static void InitScene()
	{
		Obj("Init").AddComponent<Init>();
		Admob ad = Obj("Admob").AddComponent<Admob>();
		ad.ad_banner_id = "banner-unit";
		ad.ad_interstitial_id = "interstitial-unit";
		ad.banner_levels = new[] { "title", "garage", "shop", "map", "options", "select" };
		ad.interstitial_levels = new[] { "map" };
	}

	static void TitleScene()
	{
		GameObject canvas = UI("Canvas", null);
		LoadingFetching lf = Loading(canvas, "title", false);
		Rating rating = Obj("Rating").AddComponent<Rating>();
		// grp_rate is made inactive once its buttons are added, so the dialog starts hidden.
		rating.grp_rate = UI("grp_rate", canvas);
		Btn("btn_rate_yes", rating.grp_rate, () =>
		{
			lf.FetchUrl("https://play.google.com/store");
			rating.CloseDialog();
		});
		Btn("btn_rate_no", rating.grp_rate, rating.CloseDialog);
		rating.grp_rate.SetActive(false);
		Btn("btn_play", canvas, () => lf.LoadScene("map"));
		// A C# foreach variable is new on each pass, so each lambda loads its own scene.
		foreach (string scene in new[] { "select", "garage", "shop", "options" }) Btn("btn_" + scene, canvas, () => lf.LoadScene(scene));
		Btn("btn_quit", canvas, lf.AppQuit);
	}

	/// <summary>The garage's and the shop's common part: the turning display, the texts and the buttons.</summary>
	static void Store(MonoBehaviour store, string display, Action choose)
	{
		// dynamic lets one body drive both GarageManager and ShopManager through members of the
		// same names. A member either type lacks fails only at run time: the assignments below
		// fail while the scene builds, and the calls fail on a tap.
		dynamic manager = store;
		Obj(display + "Point", Obj(display).AddComponent<CarDisplayRotate>().gameObject, 0, 2);
		GameObject canvas = UI("Canvas", null);
		foreach (string name in new[] { "txt_money", "txt_description" }) Txt(name, canvas);
		LoadingFetching lf = Loading(canvas, "title");
		GameObject confirm = UI("grp_confirm", canvas);
		Txt("txt_confirm", confirm);
		Btn("btn_yes", confirm, () => manager.Confirm());
		Btn("btn_no", confirm, () => manager.Cancel());
		manager.grp_confirm = confirm;
		manager.button_buy = Btn("button_buy", canvas, () => manager.Buy());
		Txt("txt_price", manager.button_buy);
		// choose, which is SetCar or SetItem, runs before map is loaded.
		manager.button_drive = Btn("button_drive", canvas, () =>
		{
			choose();
			lf.LoadScene("map");
		});
		Btn("btn_next", canvas, () => manager.Next());
		Btn("btn_prev", canvas, () => manager.Prev());
		Btn("btn_reset", canvas, () => manager.Reset());
	}

	static void GarageScene()
	{
		GarageManager gm = Obj("GarageManager").AddComponent<GarageManager>();
		gm.cars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject car = Obj("car" + i);
			CarInfo info = car.AddComponent<CarInfo>();
			info.brand = new[] { "Compact", "Sedan", "Interceptor" }[i];
			info.price = new[] { 0, 1500, 3000 }[i];
			// Car i gets max_speed 50 + 10i, i.e. 50, 60 and 70, the same as DrivingCar gives the
			// car of that index.
			info.max_speed = 50 + 10 * i;
			info.handling = 6 + i;
			info.acceleration = 5 + 2 * i;
			info.bought = i == 0 ? 1 : 0;
			Obj("wheel", car).AddComponent<WheelRotate>();
			// Made a prefab, so the car stays out of the scene and is not found or run; only
			// clones act.
			gm.cars[i] = Engine.MakePrefab(car);
		}
		Store(gm, "CarDisplay", gm.SetCar);
	}

	/// <summary>The guns, in the shop's order; the first is bought.</summary>
	static GameObject[] Guns()
	{
		string[] brands = { "Pistol", "Shotgun", "Rifle" };
		var guns = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject gun = Obj(brands[i]);
			WeaponInfo info = gun.AddComponent<WeaponInfo>();
			info.brand = brands[i];
			info.price = new[] { 0, 1000, 2500 }[i];
			info.capacity = new[] { 12, 6, 30 }[i];
			info.repeat_time = new[] { 0.5f, 1f, 0.2f }[i];
			info.bought = i == 0 ? 1 : 0;
			guns[i] = Engine.MakePrefab(gun);
		}
		return guns;
	}

	static void ShopScene()
	{
		ShopManager sm = Obj("ShopManager").AddComponent<ShopManager>();
		sm.item_name = "weapon";
		// game_scene builds the same list through Guns, so the shop and the game agree on gun
		// order and values.
		sm.items = Guns();
		Store(sm, "itemDisplay", sm.SetItem);
	}

	static void MapScene()
	{
		GameObject canvas = UI("Canvas", null);
		LoadingFetching lf = Loading(canvas, "title");
		lf.back_to_prev = true;
		LevelSelectManager lsm = Obj("LevelSelectManager").AddComponent<LevelSelectManager>();
		lsm.reset_confirm = UI("grp_reset", canvas);
		Btn("btn_reset_yes", lsm.reset_confirm, lsm.ResetYes);
		Btn("btn_reset_no", lsm.reset_confirm, lsm.ResetNo);
		Btn("btn_reset", canvas, lsm.ResetGame);
		Txt("txt_label", canvas);
		var buttons = new Dictionary<string, LevelButton>();
		foreach (string city in cities)
		{
			// buttons[city] is looked up when the button is tapped, after the dictionary below is
			// filled.
			GameObject button = Btn(city, canvas, () => buttons[city].SetLevel());
			LevelButton lb = buttons[city] = button.AddComponent<LevelButton>();
			lb.is_start = city == "Brest";
			lb.self = button.AddComponent<Image>();
			lb.padlock = UI("padlock", button, typeof(Image)).GetComponent<Image>();
			lb.car = UI("car", button, typeof(Image)).GetComponent<Image>();
			Txt("txt_city", button, city);
		}
		foreach (KeyValuePair<string, LevelButton> b in buttons)
		{
			// Uses exact array-element matching, not substrings. For example, Rennes gets Brest,
			// Nantes and Le Mans as its neighbours.
			b.Value.may_goto = roads.Select(r => r.Split(':')).Where(r => r.Contains(b.Key))
				.Select(r => buttons[r[0] == b.Key ? r[1] : r[0]].gameObject).ToArray();
		}
	}

	/// <summary>A tap on a toggle turns it on and the other off, as a toggle group does, then calls UpdateOptions.</summary>
	static void OptionsScene()
	{
		GameObject canvas = UI("Canvas", null);
		Loading(canvas, "title");
		OptionsManager om = Obj("OptionsManager").AddComponent<OptionsManager>();
		string[] names = { "tgl_arrows", "tgl_tilt" };
		var toggles = new Toggle[2];
		for (int i = 0; i < 2; i++)
		{
			// The for variable is shared across passes. Without this copy, both lambdas would see
			// i as 2 and index past the toggles.
			int k = i;
			toggles[i] = Btn(names[i], canvas, () =>
			{
				toggles[k].isOn = true;
				toggles[1 - k].isOn = false;
				om.UpdateOptions();
			}).AddComponent<Toggle>();
		}
		om.tgl_arrows = toggles[0];
		om.tgl_tilt = toggles[1];
	}

	static void SelectScene()
	{
		GameObject canvas = UI("Canvas", null);
		LoadingFetching lf = Loading(canvas, "title");
		TypeSelectManager type = Obj("TypeSelectManager").AddComponent<TypeSelectManager>();
		TrackSelectManager track = Obj("TrackSelectManager").AddComponent<TrackSelectManager>();
		track.tracks = new GameObject[0];
		Btn("btn_checkpoint", canvas, () => type.SelectGame("checkpoint"));
		Btn("btn_freedrive", canvas, () => type.SelectGame("freedrive"));
		Btn("btn_track", canvas, () => track.SelectTrack("game_scene"));
		Btn("btn_go", canvas, lf.LoadSelectedTrack);
	}

	/// <summary>The driving cars, in the garage's order: body, side sensor for close passes, and a child tagged Car.</summary>
	static GameObject DrivingCar(int i)
	{
		GameObject car = Box("car" + i, 1.4f, 3);
		EndlessCarController controller = car.AddComponent<EndlessCarController>();
		controller.max_speed = 50 + 10 * i;
		// Consumption falls by 0.05 per car: 0.3, 0.25 and 0.2 for cars 0 to 2.
		controller.fuel_consumption = 0.3f - 0.05f * i;
		controller.wheels = new[] { Obj("wheel", car).transform };
		car.AddComponent<CollisionCar>();
		CarAudioContoller audio = car.AddComponent<CarAudioContoller>();
		audio.engine = Obj("engine", car).AddComponent<AudioSource>();
		audio.skid = Obj("skid", car).AddComponent<AudioSource>();
		// The 5-wide side box reaches past the 1.4-wide body, so it overlaps traffic passing
		// alongside.
		Box("side", 5, 3, car).AddComponent<SideCollider>();
		// The Car tag sits on a child; because it shares the car's root, it never triggers the
		// side box or the car's own box.
		Box("body", 1.4f, 3, car, "Car");
		return Engine.MakePrefab(car);
	}

	static GameObject Mover(string name, string tag, float width)
	{
		GameObject go = Box(name, width, width, null, tag);
		go.AddComponent<MoveAtSpeed>();
		return Engine.MakePrefab(go);
	}

	static GameObject Shot(string name, string tag, float speed)
	{
		GameObject go = Box(name, 0.5f, 1, null, tag);
		go.AddComponent<Bullet>().speed = speed;
		return Engine.MakePrefab(go);
	}

	static GameObject Sensor(float x)
	{
		GameObject go = Box("stunt_sensor", 1, 4);
		go.transform.localPosition = new Vector3(x, 0, 7);
		go.AddComponent<StuntCompletedSensor>();
		return go;
	}

	/// <summary>
	/// The player's car stays at z 5 under Car (x -9, steering ±5); lanes ahead at x -10.5, -9 and
	/// -7.5, z 90; the world comes at the car along -z. A zoom of 100 makes 1 unit of road 100 m
	/// of route.
	/// </summary>
	static void GameScene()
	{
		GameObject canvas = UI("Canvas", null);
		LoadingFetching lf = Loading(canvas, "map", false);
		foreach (string name in new[] { "txt_money", "txt_message", "txt_message_center", "txt_message_blink", "txt_time", "txt_weapon",
			"txt_distance", "txt_ammo", "txt_cartridges", "txt_criminals", "txt_speed", "txt_bonus_hispeed", "txt_route" }) Txt(name, canvas);
		UI("img_coin", canvas, typeof(Image));
		UI("img_fuel", canvas, typeof(Fuel));
		UI("img_power", canvas, typeof(Power));
		MyInput input = Obj("MyInput").AddComponent<MyInput>();
		wheel = input.wheel = UI("img_wheel", canvas, typeof(Image), typeof(SteeringWheel)).GetComponent<SteeringWheel>();
		// Pointer is computed at the moment of press or release, from the angle then current.
		holds["img_wheel"] = (() => wheel.OnPointerDown(Pointer()), () => wheel.OnPointerUp(Pointer()));
		// Reset on each game_scene load, so turns start from the wheel's right again.
		pointer = 0;

		GameCore gc = Obj("GameCore").AddComponent<GameCore>();
		gc.cars = new[] { DrivingCar(0), DrivingCar(1), DrivingCar(2) };
		gc.floating_message = Engine.MakePrefab(UI("floating_message", null, typeof(Text), typeof(FadingMsg)));
		gc.clr_set = new Color(1, 1, 1, 1);
		gc.clr_transparent = new Color(1, 1, 1, 0);

		EndlessCore ec = Obj("EndlessCore").AddComponent<EndlessCore>();
		ec.zoom_factor = 100;
		// With zoom_factor 100, coins come every 100 m, which is one unit of road, and ammo comes
		// every 15000 m, which is 150 units.
		ec.spawn_coins_every_m = 100;
		ec.spawn_ammo_every_m = 15000;
		GameObject traffic = Box("traffic", 1.4f, 3);
		traffic.AddComponent<EndlessCarController>().wheels = new Transform[0];
		traffic.AddComponent<CollisionCar>();
		ec.obstacles = new[] { Engine.MakePrefab(traffic) };
		ec.weapons = Guns();
		ec.coins_object = Mover("coin", "Coin", 1);
		ec.fuel_object = Mover("canister", "Canister", 1);
		ec.ammo_object = Mover("ammo_box", "Ammo", 1);
		GameObject sign = Obj("sign");
		sign.AddComponent<MoveAtSpeed>();
		Obj("sign_text", sign).AddComponent<TextMesh>();
		ec.sign_object = Engine.MakePrefab(sign);
		GameObject sensor = Box("forward_sensor", 1.4f, 6);
		sensor.AddComponent<AiSensor>();
		ec.forward_sensor = Engine.MakePrefab(sensor);
		ec.bullet = Shot("bullet", "Bullet", 100);
		ec.bullet_bad = Shot("bullet_bad", "BulletBad", -60);

		Hold("btn_left", canvas, () => input.SetH(-1), () => input.SetH(0));
		Hold("btn_right", canvas, () => input.SetH(1), () => input.SetH(0));
		Hold("btn_gas", canvas, () => input.SetV(1), () => input.SetV(0));
		Hold("btn_brake", canvas, () => input.SetV(-1), () => input.SetV(0));
		// Releasing fire clears the trigger and also calls ShootRelease.
		Hold("btn_fire", canvas, () => input.SetTrigger(1), () =>
		{
			input.SetTrigger(0);
			ec.ShootRelease();
		});
		Btn("btn_reload", canvas, ec.Reload);
		Btn("btn_reposition", canvas, gc.RepositionCar);
		GameObject end = UI("grp_end", canvas);
		Txt("txt_message_end", end);
		Btn("btn_facebook", end, lf.ShareToFacebook);
		Btn("btn_twitter", end, lf.ShareToTwitter);
		Btn("btn_map", end, () => lf.LoadScene("map"));
		foreach (string name in new[] { "crash", "ricochet", "fuel", "reload", "coin", "close", "explode", "shoot", "gunempty" })
		{
			Obj("snd_" + name).AddComponent<AudioSource>();
		}

		RoadSegment road = Obj("RoadSegment").AddComponent<RoadSegment>();
		road.segment_length = 20;
		// Six position objects each hold one road_piece; the two road_piece prefabs are kept
		// separately in segments.
		road.segments = new[] { Engine.MakePrefab(Obj("road_piece")), Engine.MakePrefab(Obj("road_piece")) };
		road.special = new GameObject[0];
		road.special_meters = new[] { 0 };
		road.positions = new GameObject[6];
		road.road = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			road.positions[i] = Obj("position" + i, road.gameObject);
			road.road[i] = Obj("road_piece", road.positions[i]);
		}
		Obj("reposition");
		Obj("Car", null, -9, 5);
		Obj("CoM", null, -9, 5, 0.5f);
		Obj("Camera").AddComponent<PlayerCamera>();
		for (int i = 0; i < 3; i++) Obj("point" + i, null, -10.5f + 1.5f * i, 90);
		Obj("Spawn", null, -3, 90);

		GameObject checkpoint = Box("Checkpoint", 1, 1, null, "Checkpoint");
		checkpoint.transform.localPosition = new Vector3(-3.5f, 0, 6);
		checkpoint.AddComponent<Checkpoint>();
		// The two ChkPos markers sit at x -14.5 and -3.5, the same x values as the stunt sensors
		// below and the checkpoint box.
		Obj("ChkPos", null, -14.5f, 5).tag = "ChkPos";
		Obj("ChkPos", null, -3.5f, 5).tag = "ChkPos";
		Obj("arrow", null, -9, 8, 2).AddComponent<Arrow>();
		StuntCompletedManager stunt = Obj("StuntCompletedManager").AddComponent<StuntCompletedManager>();
		stunt.message = "stunt completed!";
		// Sensor places each stunt box at z 7, at the x given here.
		stunt.reward = 300;
		stunt.sensors = new[] { Sensor(-14.5f), Sensor(-3.5f) };
	}
}
