/*
 * Each test plays one feature end to end. Play's constructor clears saved data and starts the
 * scenes, and the first test shows that they begin on title. Each test then drives the game with
 * Open and with Run commands such as tap, hold, release, tilt, key, turn and frames. Results are
 * read back from UI Text objects, PlayerPrefs, Engine.played and the console output. Shown relies
 * on GameObject.Find, which sees only active objects, so hidden objects count as absent.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game offers, played from the scenes as a user reaches them.</summary>
public class FeatureTests : Play
{
	/// <summary>
	/// Count matches whole output lines, so each figure totals one exact ad line over the boot, the
	/// four Open calls and the quit tap.
	/// </summary>
	[Fact]
	public void Boot_loads_title_and_Admob_shows_its_ads_by_scene_until_quit()
	{
		Assert.Equal("title", Application.loadedLevelName);
		Open("map");
		Open("game_scene");
		Open("map");
		Open("title");
		Run("tap btn_quit");
		Assert.Equal((4, 1, 2, 1), (Count("ad: banner shown"), Count("ad: banner hidden"), Count("ad: interstitial shown"), Count("ad: banner destroyed")));
		Assert.True(Engine.quit);
	}

	/// <summary>
	/// The first check is on the booted launch, and garage then back gives the second title visit.
	/// Each Open adds one more, so only the second and fifth of the five show grp_rate.
	/// </summary>
	[Fact]
	public void Title_asks_for_a_rating_on_the_second_and_fifth_launch_and_back_quits()
	{
		var asked = new List<bool> { Shown("grp_rate") };
		Run("tap btn_garage", "tap btn_back");
		asked.Add(Shown("grp_rate"));
		for (int i = 2; i < 5; i++)
		{
			Open("title");
			asked.Add(Shown("grp_rate"));
		}
		Assert.Equal(new[] { false, true, false, false, true }, asked);
		// A yes prints the store link as an open line and closes the prompt. With the launch count
		// then put back to 2 and the title reopened, the prompt must stay hidden.
		Run("tap btn_rate_yes");
		Assert.Contains("open: https://play.google.com/store", output.ToString());
		Assert.False(Shown("grp_rate"));
		PlayerPrefs.SetInt("launches", 2);
		Open("title");
		Assert.False(Shown("grp_rate"));
		Run("key Escape", "frames 1");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Buttons_load_scenes_and_back_returns_to_the_set_or_the_previous_scene()
	{
		// Starting from time scale 0 proves that loading garage restores 1. previous_scene records
		// title, and back from the scene button_drive opened returns there, to garage.
		Time.timeScale = 0;
		Run("tap btn_garage");
		Assert.Equal(("garage", 1f, "title"), (Application.loadedLevelName, Time.timeScale, GlobalVars.previous_scene));
		Run("tap button_drive", "tap btn_back");
		Assert.Equal("garage", Application.loadedLevelName);
		Run("key Escape", "frames 1");
		Assert.Equal("title", Application.loadedLevelName);
		Run("tap btn_options", "tap btn_back");
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void Garage_browses_round_buys_chooses_a_car_and_resets()
	{
		Open("garage");
		// Browsing wraps: prev from the first car reaches Interceptor, and two nexts from there
		// reach Sedan.
		Run("tap btn_prev");
		Assert.StartsWith("Interceptor", Text("txt_description"));
		Run("tap btn_next", "tap btn_next");
		Assert.Equal(("Sedan", "1500 cr"), (Text("txt_description").Split('\n')[0], Text("txt_price")));
		Run("tap button_buy");
		Assert.Equal("buy this car for 1500 cr?", Text("txt_confirm"));
		// From the starting 2000 cr, the Sedan leaves 2000 - 1500 = 500. The 50 frames turn
		// CarDisplay to about 20 degrees and move the wheel off w = 1.
		Run("tap btn_yes", "frames 50");
		Assert.Equal(("500 cr", 500, 1), (Text("txt_money"), PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("Sedan_bought")));
		Assert.InRange(GameObject.Find("CarDisplay").transform.eulerAngles.y, 19, 21);
		Assert.NotEqual(1f, GameObject.Find("wheel").transform.localRotation.w);
		Run("tap button_drive");
		Assert.Equal((1, "map"), (PlayerPrefs.GetInt("car"), Application.loadedLevelName));
		Run("tap btn_back", "tap btn_reset");
		// Scenes.End runs before playerprefs.txt is read, so the check sees the file after reset
		// and the end.
		Scenes.End();
		Assert.Equal(("2000 cr", ""), (Text("txt_money"), File.ReadAllText("playerprefs.txt")));
	}

	[Fact]
	public void Shop_buys_a_gun_and_saves_it_as_the_weapon()
	{
		Open("shop");
		// Same wrap as the garage. The Shotgun leaves 2000 - 1000 = 1000 and is saved as weapon 1.
		Run("tap btn_prev");
		Assert.StartsWith("Rifle", Text("txt_description"));
		Run("tap btn_next", "tap btn_next", "tap button_buy", "tap btn_yes", "tap button_drive");
		Assert.Equal((1000, 1, 1), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("Shotgun_bought"), PlayerPrefs.GetInt("weapon")));
		Assert.Equal("map", Application.loadedLevelName);
	}

	/// <summary>
	/// Find gives null for a missing or inactive toggle, so this throws NullReferenceException
	/// rather than returning false.
	/// </summary>
	static bool On(string toggle) => GameObject.Find(toggle).GetComponent<Toggle>().isOn;

	[Fact]
	public void Options_save_the_tapped_toggle_and_show_the_saved_one()
	{
		Open("options");
		Assert.Equal(("shadows_on", true, false), (PlayerPrefs.GetString("graphics"), On("tgl_arrows"), On("tgl_tilt")));
		// On empty data the defaults are shadows_on, arrows on and tilt off. One tap on tgl_tilt
		// reads back as tilt on, arrows off and shadows_off.
		Run("tap tgl_tilt");
		Open("options");
		Assert.Equal(("shadows_off", false, true), (PlayerPrefs.GetString("graphics"), On("tgl_arrows"), On("tgl_tilt")));
	}

	[Fact]
	public void Select_saves_type_and_track_and_freedrive_hides_the_checkpoint()
	{
		Open("select");
		Run("tap btn_freedrive", "tap btn_track", "tap btn_go");
		Assert.Equal(("freedrive", "game_scene", "game_scene"), (PlayerPrefs.GetString("gametype"), PlayerPrefs.GetString("track"), Application.loadedLevelName));
		Assert.False(Shown("Checkpoint") || Shown("arrow") || Shown("txt_time"));
	}

	[Fact]
	public void Map_takes_a_start_city_unlocks_its_neighbours_and_starts_a_route()
	{
		Open("map");
		Assert.Equal("choisissez la ville de depart (bouton vert)", Text("txt_label"));
		// Before a start city is chosen, a Rennes tap saves nothing. After Brest, only its
		// neighbour Rennes is open, a locked Nantes tap is ignored, and the level is saved as
		// start:destination.
		Run("tap Rennes");
		Assert.False(PlayerPrefs.HasKey("level"));
		Run("tap Brest");
		Assert.Equal(("Brest", "choisissez l'itineraire"), (PlayerPrefs.GetString("car_at"), Text("txt_label")));
		Assert.Equal((false, true), (Padlock("Rennes"), Padlock("Nantes")));
		Run("tap Nantes");
		Assert.False(PlayerPrefs.HasKey("level"));
		Run("tap Rennes");
		Assert.Equal(("Brest:Rennes", "game_scene"), (PlayerPrefs.GetString("level"), Application.loadedLevelName));
	}

	[Fact]
	public void A_run_uses_the_saved_car_and_gun_spawns_the_road_and_shows_it()
	{
		PlayerPrefs.SetInt("car", 1);
		PlayerPrefs.SetInt("weapon", 2);
		Open("game_scene");
		gc = GameCore.instance;
		EndlessCore.instance.spawn_every_m = int.MaxValue;
		// Traffic is shut off with int.MaxValue, and the first road piece is kept to check later
		// that it was destroyed.
		GameObject first_piece = Object.FindObjectOfType<RoadSegment>().road[0];
		Steer(-5);
		Run("hold btn_left", "hold btn_gas");
		// With no saved steering the arrow buttons are absent, and Run reports this on the console
		// rather than failing.
		Assert.Contains("no button btn_left here", output.ToString());
		var seen = new HashSet<string>();
		for (int i = 0; i < 300; i++)
		{
			Run("frames 1");
			// Objects are collected by TextMesh text, or by tag where there is none, so signs and
			// pickups seen over 300 frames form one set.
			foreach (GameObject go in Engine.Active()) seen.Add(go.GetComponent<TextMesh>()?.text ?? go.tag);
		}
		Assert.Subset(seen, new HashSet<string> { "Coin", "Canister", "Ammo", "Rennes 218" });
		Assert.Equal(("Rifle", "ammo: 30", "cartridges: 1", "216 km/h", "high speed"),
			(Text("txt_weapon"), Text("txt_ammo"), Text("txt_cartridges"), Text("txt_speed"), Text("txt_bonus_hispeed")));
		Assert.Equal(238000, Object.FindObjectOfType<RoadSegment>().total_distance_m);
		Run("tilt 3", "frames 5");
		Assert.InRange(gc.car.transform.localPosition.x, 4.5f, 4.99f);
		Time.timeScale = 0;
		Run("frames 1");
		Assert.True(gc.money > 2000 && Text("txt_money") == gc.money + " Cr");
		Assert.True(EndlessCore.instance.distance > 30000 && Text("txt_distance") != "0 m");
		// A destroyed object equals null, so this passes once the first piece has been destroyed.
		Assert.False(first_piece);
		GameObject fuel = GameObject.Find("img_fuel");
		Assert.True(fuel.GetComponent<Fuel>().fuel < 1 && fuel.transform.localPosition.x < 0);
		Vector3 camera = GameObject.Find("Camera").transform.position;
		Assert.Equal((-9, -10), (Mathf.RoundToInt(camera.x), Mathf.RoundToInt(camera.z)));
	}

	[Fact]
	public void Fire_after_the_cooldown_while_ammo_lasts_then_reload_from_a_cartridge()
	{
		Drive("Brest:Rennes");
		// The press fires at once, taking 12 to 11. While still held, the next shot comes within
		// 20 more frames, giving 10, and each of the ten fresh presses then takes one round to
		// reach 0.
		Run("hold btn_fire", "frames 10");
		Assert.Equal(11, ec.ammo);
		Run("frames 20");
		Assert.Equal(10, ec.ammo);
		for (int i = 0; i < 10; i++) Run("release btn_fire", "hold btn_fire", "frames 1");
		Engine.played.Clear();
		Run("release btn_fire", "hold btn_fire", "frames 1", "release btn_fire");
		Assert.Equal(0, ec.ammo);
		Assert.Contains("snd_gunempty", Engine.played);
		// The one cartridge refills ammo to 12. After one shot, a reload with no cartridge keeps
		// 11.
		Run("tap btn_reload");
		Assert.Equal((12, 0), (ec.ammo, ec.cartridges));
		Run("hold btn_fire", "frames 1", "release btn_fire", "tap btn_reload");
		Assert.Equal(11, ec.ammo);
	}

	[Fact]
	public void Pickups_pay_refuel_and_arm_and_the_destination_ends_the_run_and_moves_the_map_on()
	{
		Drive("Rennes:Nantes");
		// Each Pick places a copy 3 units ahead and runs 10 frames. The coin gives 2000 + 5 =
		// 2005, and ammo takes cartridges from 1 to 2.
		Pick(ec.coins_object);
		Assert.Equal(2005, gc.money);
		Pick(ec.fuel_object);
		Assert.Equal("tank full", Text("txt_message"));
		Pick(ec.ammo_object);
		Assert.Equal(2, ec.cartridges);
		Assert.Subset(new HashSet<string>(Engine.played), new HashSet<string> { "snd_coin", "snd_fuel", "snd_reload" });
		// 1200 frames of gas reach Nantes, whose neighbour Rennes is then unlocked on the map.
		Run("hold btn_gas", "frames 1200");
		Assert.Equal("well done!\nwelcome to\nNantes", Text("txt_message_end"));
		Assert.Equal(("Nantes", gc.money), (PlayerPrefs.GetString("car_at"), PlayerPrefs.GetInt("money")));
		Open("map");
		Assert.False(Padlock("Rennes"));
	}

	[Fact]
	public void The_end_panel_shares_the_score_with_escaped_values()
	{
		Drive("Brest:Rennes");
		ec.badguys_shot = 3;
		// Calling CarCrash directly opens the end panel. The shared links are URL-encoded, with
		// spaces as + and :// as %3A%2F%2F.
		ec.CarCrash();
		Run("tap btn_facebook", "tap btn_twitter");
		string shared = output.ToString();
		Assert.Contains("open: http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http%3A%2F%2Fplay.google.com%2F", shared);
		Assert.Contains("&redirect_uri=http%3A%2F%2Fwww.facebook.com%2F", shared);
		Assert.Contains("open: http://twitter.com/intent/tweet?text=", shared);
		Assert.Contains("eliminated+3+criminals", shared);
		Assert.Contains("&lang=en", shared);
	}

	[Fact]
	public void Checkpoint_and_stunt_pay_once_and_the_bonus_stays_at_the_next_coin()
	{
		Drive("Brest:Rennes");
		// The two one-frame steers make the stunt and reach the checkpoint, so money goes 2000 +
		// 100 + 300 = 2400.
		Steer(-13.9f);
		Steer(-4.1f);
		Run("frames 1");
		Assert.Equal(2400, gc.money);
		Assert.Equal(("Checkpoint reached! +$100", "stunt completed! + 300 Cr"), (Text("txt_message"), Text("txt_message_center")));
		Assert.InRange(gc.timer, 119, 120);
		Vector3 checkpoint = GameObject.Find("Checkpoint").transform.position;
		Assert.Equal(5, checkpoint.z);
		// Sixty more frames pay nothing, so each bonus is paid once, while the message alpha is
		// partway through its fade.
		Run("frames 60");
		Assert.Equal(2400, gc.money);
		Assert.InRange(GameObject.Find("txt_message").GetComponent<Text>().color.a, 0.1f, 0.9f);
		// This is the heading from x -9, z 8 to the checkpoint, wrapped into 0 to 360 degrees as
		// eulerAngles gives it.
		float yaw = (float)(System.Math.Atan2(checkpoint.x + 9, checkpoint.z - 8) * 180 / System.Math.PI + 360) % 360;
		Assert.Equal(yaw, GameObject.Find("arrow").transform.eulerAngles.y, 1);
		Pick(ec.coins_object);
		Assert.Equal(2405, gc.money);
		Assert.Equal("+5 Cr", Text("floating_message"));
		Run("frames 20");
		Assert.False(Shown("floating_message"));
		// Reposition keeps only the yaw, so a rotation of 10, 30, 5 comes back as 0, 30, 0.
		gc.car.transform.rotation = Quaternion.Euler(10, 30, 5);
		Run("tap btn_reposition");
		Vector3 angles = gc.car.transform.eulerAngles;
		Assert.Equal((0, 30, 0), (Mathf.RoundToInt(angles.x), Mathf.RoundToInt(angles.y), Mathf.RoundToInt(angles.z)));
	}

	[Fact]
	public void Time_strings()
	{
		// 125.7 s drops its fraction to 02:05. With centiseconds, 59.999 rounds up to 01:00:00 and
		// 0 gives dashes, while the countdown shows 3.9 as 3 and 60 as go.
		Assert.Equal("02:05", HelperTools.timeString(125.7f));
		Assert.Equal("--:--:--", HelperTools.timeStringCentiseconds(0));
		Assert.Equal(new[] { "00:02:30", "00:01:15", "02:05:70", "01:00:00" }, new[] { 2.3f, 1.15f, 125.7f, 59.999f }.Select(HelperTools.timeStringCentiseconds));
		Assert.Equal(("3", "go"), (HelperTools.countdownString(3.9f), HelperTools.countdownString(60f)));
	}
}
