/*
 * Runs one endless-drive trip between two cities. Start reads the saved weapon, route and car
 * choice, looks up the route length in kilometres and spawns the chosen car under the "Car"
 * object. Each frame, Update refreshes the HUD. While GameCore's state is "running", it also
 * advances the distance counters, spawns obstacles, coins, fuel, ammo and signs, pays the
 * high-speed bonus and burns fuel. Pickups, collisions and shots reach this class through the
 * public methods on the static instance. Each ending sets GameCore.instance.gamestate, shows
 * grp_end and saves money to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class EndlessCore : MonoBehaviour {


	/// <summary>
	/// Set in Start; the public methods below are reached through it.
	/// </summary>
	public static EndlessCore instance;

	/// <summary>
	/// Car prefabs picked at random by SpawnObstacle; each needs EndlessCarController and
	/// CollisionCar components, since both are fetched and used on the spawned copy.
	/// </summary>
	public GameObject[] obstacles;
	/// <summary>
	/// Indexed by the saved "weapon" preference; each entry's WeaponInfo supplies the brand,
	/// magazine capacity and repeat time.
	/// </summary>
	public GameObject[] weapons;
	public GameObject coins_object;
	public GameObject fuel_object;
	public GameObject ammo_object;
	public GameObject[] levels;

	/// <summary>
	/// Holds "From:To"; Start overwrites it from the "level" preference, and the Split calls need a
	/// colon in it.
	/// </summary>
	private string current_level = "brest:rennes";

	/// <summary>
	/// Game metres covered, already multiplied by zoom_factor; Update compares it against
	/// total_distance_m to end the trip.
	/// </summary>
	public float distance;
	/// <summary>
	/// Raw road metres since the last obstacle; the coin counter uses the same scale, while the
	/// fuel, sign and ammo counters are multiplied by zoom_factor.
	/// </summary>
	private float sub_distance;
	private float sub_distance_coins;
	private float sub_distance_fuel;
	private float sub_distance_sign;
	private float sub_distance_ammo;

	/// <summary>
	/// End-of-run panel; hidden in Start and shown by every ending method.
	/// </summary>
	private GameObject grp_end;

	//spawn properties e.g. length of lanes in meters
	public int spawn_every_m = 36;
	/// <summary>
	/// Obstacle and coin spacings are in raw road metres; fuel, sign and ammo spacings are in
	/// zoomed metres, the same scale as distance.
	/// </summary>
	public int spawn_coins_every_m = 200;
	public int spawn_fuel_every_m = 10000;
	public int spawn_sign_every_m = 20000;
	public int spawn_ammo_every_m = 200;

	//variables to compare finish
	private float car_vmax;
	/// <summary>
	/// Read back from RoadSegment after the route lookup, in metres.
	/// </summary>
	private float total_distance_m;
	private float speed;

	//Gameplay
	public float zoom_factor = 10f; //increase distance of gameplay by factor, decrease lanes
	                                      //distance is multiplied with the zoom_factor variable

	public float fuel_capacity = 45f;
	/// <summary>
	/// Current tank; the fuel bar shows it as a fraction of fuel_capacity, and Refuel sets it back
	/// to fuel_capacity.
	/// </summary>
	private float fuel_litres = 45f;

	/// <summary>
	/// Seconds between shots; Start replaces it with the weapon's repeat_time.
	/// </summary>
	public float shoot_timer_value = 1f;
	public int ammo = 10; //number of bullets until empty the gun
	public int cartridges = 1; //howmany times player can reload, at least 1!

	//policeman power
	public float power = 5f;
	/// <summary>
	/// Scales the power bar, which CalculatePower sets to power / max_power.
	/// </summary>
	public float max_power = 5f;

	//VARIABLES
	private float f_consumption; //fuel consumption related to car
	/// <summary>
	/// Stops RouteFinished from running again on later frames once distance passes the total.
	/// </summary>
	private bool finished = false;


	//AI controlled opponents
	public bool badguy_active = false;
	/// <summary>
	/// Prefab attached in front of each criminal car at local offset (0, 0.64, 9).
	/// </summary>
	public GameObject forward_sensor;

	public GameObject bullet;
	public GameObject bullet_bad;
	/// <summary>
	/// Cooldown in seconds; Update counts it down and clamps it to exactly 0, which Shoot requires
	/// before firing.
	/// </summary>
	public float shoot_timer;
	public int badguys_shot = 0;

	public GameObject sign_object;

	private int weapon_i; //which weapon for this cop (weapon ID);

	/// <summary>
	/// Flat pairs: a "From:To" name followed by its length in kilometres as text.
	/// </summary>
	private string[] routes;
	private string from_c = "";
	private string to_c = "";

	// Use this for initialization
	void Start () 
	{
		instance = this;

		// Each route name is followed by its km value; Start parses the entry at i+1 when the name
		// at i matches.
		routes = new string[] {"Brest:Rennes", "238", "Rennes:Caen","184", "Rennes:Le Mans","153", "Orleans:Le Mans","161", "Rennes:Nantes", "107", "Caen:Le Havre", "95", "Le Havre:Rouen", "90", "Rouen:Amiens", "120", "Amiens:Reims", "172", "Reims:Paris", "143", "Reims:Dijon", "286", "Reims:Nancy", "195", "Nancy:Dijon", "217", "Dijon:Lyon", "195", "Dijon:Orleans", "315", "Angers:Orleans", "222", "Angers:Bordeaux", "398", "Nantes:Bordeaux", "347", "Bordeaux:Toulouse", "245", "Montpellier:Toulouse", "245", "Montpellier:Grenoble", "297", "Montpellier:Marseille", "171", "Marseille:Grenoble", "273", "Lyon:Grenoble", "112", "Lyon:Clermont - Ferrand", "164", "Clermont - Ferrand:Toulouse", "376", "Clermont - Ferrand:Orleans", "299", "Paris:Reims", "143", "Paris:Le Mans", "209", "Angers:Orleans", "133"};

		// A missing preference falls back to weapon 0; the saved index must lie within weapons.
		if (PlayerPrefs.HasKey ("weapon")) 
		{
			weapon_i = PlayerPrefs.GetInt ("weapon");
		} 
		else 
		{
			weapon_i = 0;
		}

		GameObject.Find ("txt_weapon").GetComponent<Text>().text = weapons [weapon_i].GetComponent<WeaponInfo> ().brand;
		// The weapon's capacity fills the first magazine; Reload later refills to the same
		// capacity.
		ammo = weapons[weapon_i].GetComponent<WeaponInfo>().capacity;
		shoot_timer_value = weapons[weapon_i].GetComponent<WeaponInfo>().repeat_time;

		if (PlayerPrefs.HasKey ("level")) 
		{
			current_level = PlayerPrefs.GetString("level");
		} 
		else 
		{
			current_level = "Brest:Rennes";
		}

		// The from and to cities feed the route lookup, and to_c is printed on road signs.
		from_c = current_level.Split (':') [0];
		to_c = current_level.Split (':') [1];

		//Set levels to destinations
		FindObjectOfType<RoadSegment> ().from_city = current_level.Split(':')[0];
		FindObjectOfType<RoadSegment> ().to_city = current_level.Split(':')[1];

		//Set route distances
		for (int i = 0; i < routes.Length; i++) 
		{
			// Matches either direction. When a pair appears more than once, the first match stands.
			if(routes[i] == from_c + ":" + to_c || routes[i] == to_c + ":" + from_c)
			{
				// Kilometres to metres: "238" becomes 238000. If no pair matches, the segment's
				// total_distance_m is left unchanged.
				FindObjectOfType<RoadSegment>().total_distance_m = int.Parse(routes[i+1]) * 1000;
				break;
			}
		}

		// GameCore's Awake has already set its instance and car_i, since Awake runs before any
		// Start. The car is spawned at the "Car" placeholder, parented to it and snapped to its
		// origin.
		GameCore.instance.car = Instantiate (GameCore.instance.cars[GameCore.instance.car_i], GameObject.Find ("Car").transform.position, GameObject.Find ("Car").transform.rotation) as GameObject;
		GameCore.instance.car.transform.parent = GameObject.Find ("Car").transform;
		GameCore.instance.car.transform.localPosition = Vector3.zero;

		// Car stats are read only after the car exists; max_speed drives the bonus and
		// fuel_consumption the burn rate.
		car_vmax = GameCore.instance.car.GetComponent<EndlessCarController> ().max_speed;

		total_distance_m = FindObjectOfType<RoadSegment>().total_distance_m;

		// Looked up before hiding, since GameObject.Find does not return inactive objects; the
		// kept reference lets the ending methods show the panel again.
		grp_end = GameObject.Find ("grp_end");
		grp_end.SetActive (false);
		GameObject.Find ("txt_route").GetComponent<Text>().text = "";

		f_consumption = GameCore.instance.car.GetComponent<EndlessCarController>().fuel_consumption;

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Cached so that CalculatePoints pays the bonus from this frame's speed.
		speed = FindObjectOfType<RoadSegment> ().speed;

		//Gun
		if (shoot_timer > 0) 
		{
			shoot_timer -= Time.deltaTime;
		} 
		else 
		{
			shoot_timer = 0;
		}

		GameObject.Find ("txt_distance").GetComponent<Text> ().text = Mathf.RoundToInt (distance).ToString () + " m";
		GameObject.Find ("txt_ammo").GetComponent<Text> ().text = "ammo: " + ammo.ToString ();
		GameObject.Find ("txt_cartridges").GetComponent<Text> ().text = "cartridges: " + cartridges.ToString ();
		GameObject.Find ("txt_criminals").GetComponent<Text>().text = "criminals shot: " + badguys_shot.ToString();
		// Speed is in m/s, and times 3.6 gives km/h, so 25 m/s shows "90 km/h".
		GameObject.Find ("txt_speed").GetComponent<Text>().text = Mathf.RoundToInt (FindObjectOfType<RoadSegment> ().speed * 3.6f).ToString()+" km/h";

		if(badguy_active)
		{
			GameCore.instance.BlinkMessage("criminal ahead");
		}
		else
		{
			GameCore.instance.BlinkMessageOff();
		}

		//gameplay calculations
		if (GameCore.instance.gamestate == "running") 
		{
			// Only while running; after any ending, distance, spawning, the bonus and fuel all
			// freeze.
			CalculateDistance();
			CalculatePoints();
			CalculatePower();
			CalculateFuel ();

			// The run ends once at the destination.
			if (!finished && distance >= total_distance_m)
			{
				RouteFinished ();
			}
		}

		//Event crashes
		if (fuel_litres < 0) 
		{
			// Checked outside the running block. Fuel is clamped to 0 and CalculateFuel stops
			// burning at 0, so this fires once. OutOfFuel then overwrites "crashed" with "out of
			// fuel".
			GameCore.instance.gamestate = "crashed";
			fuel_litres = 0;
			OutOfFuel();
		}
	}

	/// <summary>
	/// Burns v × deltaTime × f_consumption × zoom_factor / 1000 litres per frame. At 30 m/s, a 0.02
	/// s frame, consumption 8 and zoom 10, that is 0.6 × 0.08 = 0.048 litres. The bar receives the
	/// tank as a fraction of capacity.
	/// </summary>
	void CalculateFuel()
	{
		float v = FindObjectOfType<RoadSegment> ().speed;

		if (fuel_litres > 0) 
		{
			//calculating km driven against fuel consumption
			fuel_litres -= v * Time.deltaTime * (f_consumption * zoom_factor * 100f / 100000f);
		}

		GameObject.Find ("img_fuel").GetComponent<Fuel> ().fuel = fuel_litres / fuel_capacity;
	}

	void CalculatePower()
	{
		GameObject.Find ("img_power").GetComponent<Power> ().power = power / max_power;
	}

	/// <summary>
	/// At or above 98% of the car's top speed, shows "high speed" and pays a tenth of the road
	/// metres driven this frame: 50 m/s held for 1 s adds 5 to the money total.
	/// </summary>
	void CalculatePoints()
	{
		//bonus for travelling on ciel open road
		if (FindObjectOfType<RoadSegment> ().speed >= 0.98f * car_vmax) 
		{
			GameObject.Find ("txt_bonus_hispeed").GetComponent<Text> ().text = "high speed";
			GameCore.instance.ApplyRewardMeters (speed * Time.deltaTime * 0.1f);
		}
		else 
		{
			GameObject.Find ("txt_bonus_hispeed").GetComponent<Text> ().text = "";
		}
	}

	/// <summary>
	/// Integrates speed into five counters. Each spawn counter resets to 0 once it passes its
	/// spacing, dropping the overshoot, so at 30 m/s with spawn_every_m 36 an obstacle appears
	/// about every 1.2 s.
	/// </summary>
	void CalculateDistance()
	{
		//spawn objects from here, based in Distance from start

		float v = FindObjectOfType<RoadSegment> ().speed;
		//calculate the distance
		distance += v * Time.deltaTime * zoom_factor;

		sub_distance += v * Time.deltaTime;
		if (sub_distance > spawn_every_m) 
		{
			sub_distance = 0f;
			SpawnObstacle ();
		}

		sub_distance_coins += v * Time.deltaTime;
		if (sub_distance_coins > spawn_coins_every_m) 
		{
			sub_distance_coins = 0f;
			SpawnCoins();
		}

		// With zoom 10, the default 10000 spacing means a fuel can every 1000 road metres.
		sub_distance_fuel += v * Time.deltaTime * zoom_factor;
		if (sub_distance_fuel > spawn_fuel_every_m) 
		{
			sub_distance_fuel = 0f;
			SpawnFuel();
		}

		sub_distance_sign += v * Time.deltaTime * zoom_factor;
		if (sub_distance_sign > spawn_sign_every_m) 
		{
			sub_distance_sign = 0f;
			SpawnSign();
		}

		sub_distance_ammo += v * Time.deltaTime * zoom_factor;
		if (sub_distance_ammo > spawn_ammo_every_m) 
		{
			sub_distance_ammo = 0f;
			SpawnAmmo();
		}



	}

	/// <summary>
	/// Drops a random obstacle car near a lane marker, jittered up to 1 unit on x and z, tagged
	/// "Opponent" with CollisionCar disabled. With a 2 in 10 chance, and only if no criminal is
	/// active, the car becomes the criminal and gets a forward sensor.
	/// </summary>
	void SpawnObstacle()
	{
		//generate a prefab at a random point
		int r = Random.Range (0, 3);

		float offset_x = Random.Range(-1f, 1f);
		float offset_z = Random.Range(-1f, 1f);

		Vector3 v_offset = new Vector3 (offset_x, 0, offset_z);

		// r picks "point0", "point1" or "point2", since integer Random.Range excludes its upper
		// bound; the prefab index works the same way over obstacles.
		GameObject _obstacle = Instantiate (obstacles[Random.Range(0, obstacles.Length)],GameObject.Find ("point" + r.ToString ()).transform.position + v_offset, Quaternion.Euler (0, 0, 0)) as GameObject;
		_obstacle.GetComponent<EndlessCarController> ().is_obstacle = true;
		_obstacle.GetComponent<CollisionCar> ().enabled = false;
		_obstacle.tag = "Opponent";

		//change obstacle to bad AI guy, policeman shoot at hims
		if(Random.Range(0, 10) < 2 && !badguy_active)
		{
			// The criminal flag replaces the obstacle flag; badguy_active blocks further criminals
			// while it stays true.
			_obstacle.GetComponent<EndlessCarController> ().is_badguy = true;
			_obstacle.GetComponent<EndlessCarController> ().is_obstacle = false;
			badguy_active = true;

			//add forward sensor to this guy
			GameObject _sensor = Instantiate (forward_sensor, Vector3.zero,Quaternion.Euler (0, 0, 0)) as GameObject;
			_sensor.transform.parent = _obstacle.transform;
			// About 9 units ahead of the car along its local z axis.
			_sensor.transform.localPosition = new Vector3(0,0.64f,9f);

		}

	}

	/// <summary>
	/// Same lane-marker placement as obstacles, with no extra setup.
	/// </summary>
	void SpawnCoins()
	{
		//generate a prefab at a random point
		int r = Random.Range (0, 3);

		float offset_x = Random.Range(-1f, 1f);
		float offset_z = Random.Range(-1f, 1f);

		Vector3 v_offset = new Vector3 (offset_x, 0, offset_z);

		Instantiate (coins_object,GameObject.Find ("point" + r.ToString ()).transform.position + v_offset, Quaternion.Euler (0, 0, 0));
	}

	void SpawnFuel()
	{
		//generate a prefab at a random point
		int r = Random.Range (0, 3);

		float offset_x = Random.Range(-1f, 1f);
		float offset_z = Random.Range(-1f, 1f);

		Vector3 v_offset = new Vector3 (offset_x, 0, offset_z);

		GameObject _fuel = Instantiate (fuel_object,GameObject.Find ("point" + r.ToString ()).transform.position + v_offset, Quaternion.Euler (0, 0, 0)) as GameObject;
		// Fuel cans are enlarged to 1.5 times.
		_fuel.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
	}

	void SpawnAmmo()
	{
		//generate a prefab at a random point
		int r = Random.Range (0, 3);

		float offset_x = Random.Range(-1f, 1f);
		float offset_z = Random.Range(-1f, 1f);

		Vector3 v_offset = new Vector3 (offset_x, 0, offset_z);

		Instantiate (ammo_object,GameObject.Find ("point" + r.ToString ()).transform.position + v_offset, Quaternion.Euler (0, 0, 0));
	}

	void SpawnSign()
	{
		GameObject _sign = Instantiate (sign_object,GameObject.Find ("Spawn").transform.position, Quaternion.Euler (0, 0, 0)) as GameObject;
		// Shows the destination with kilometres left, rounded: with 238000 m total and 20000 m
		// driven, the sign reads "Rennes 218".
		_sign.GetComponentInChildren<TextMesh> ().text = to_c + " " + Mathf.RoundToInt ((total_distance_m - distance)/1000f).ToString();
	}

	/// <summary>
	/// Saves the destination as "car_at" along with money, so the reached city and earnings are
	/// stored when the trip ends.
	/// </summary>
	public void RouteFinished()
	{
		finished = true;

		GameCore.instance.gamestate = "finished";

		grp_end.SetActive (true);
		GameObject.Find ("txt_message_end").GetComponent<Text> ().text = "well done!\nwelcome to\n" + FindObjectOfType<RoadSegment> ().to_city;
		PlayerPrefs.SetString ("car_at", FindObjectOfType<RoadSegment> ().to_city);
		PlayerPrefs.SetInt ("money", GameCore.instance.money);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Sets neither finished nor fuel; the state change alone stops Update's gameplay block.
	/// </summary>
	public void CarCrash()
	{
		GameCore.instance.gamestate = "crashed";

		grp_end.SetActive (true);
		GameObject.Find ("txt_message_end").GetComponent<Text> ().text = "crashed";
		GameObject.Find ("snd_crash").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("money", GameCore.instance.money);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Each hit removes one power point. Above 1, a hit only ricochets; the hit that starts at 1 or
	/// less ends the run, so power 5 survives four hits and falls on the fifth. CalculatePower is
	/// called here because Update stops refreshing the bar once the state leaves "running".
	/// </summary>
	public void GotShot()
	{
		if (power > 1) 
		{
			power--;
			GameObject.Find ("snd_ricochet").GetComponent<AudioSource> ().Play ();
		} 
		else 
		{
			power--;
			GameCore.instance.gamestate = "crashed";
			grp_end.SetActive (true);
			GameObject.Find ("txt_message_end").GetComponent<Text> ().text = "officer down";
			CalculatePower();
			GameObject.Find ("snd_crash").GetComponent<AudioSource> ().Play ();
			PlayerPrefs.SetInt ("money", GameCore.instance.money);
			PlayerPrefs.Save ();
		}
	}

	public void OutOfFuel()
	{
		GameCore.instance.gamestate = "out of fuel";
		grp_end.SetActive (true);
		GameObject.Find ("txt_message_end").GetComponent<Text> ().text = "out of fuel";
		// Marks the player's own car as an obstacle through its controller.
		GameCore.instance.car.GetComponent<EndlessCarController>().is_obstacle = true;
		PlayerPrefs.SetInt ("money", GameCore.instance.money);
		PlayerPrefs.Save ();
	}

	public void Refuel()
	{
		// Fills to fuel_capacity rather than adding a fixed amount.
		fuel_litres = fuel_capacity;
		GameCore.instance.SetMessage ("tank full", 5);
		GameObject.Find ("snd_fuel").GetComponent<AudioSource> ().Play ();
	}

	public void GetAmmo()
	{
		// Adds a spare cartridge only; the rounds in the gun change on Reload.
		cartridges++;
		GameCore.instance.SetMessage ("ammo", 5);
		GameObject.Find ("snd_reload").GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Refills the magazine to the weapon's capacity, discarding any rounds left, and uses one
	/// cartridge; does nothing when none are left.
	/// </summary>
	public void Reload()
	{
		if (cartridges > 0) 
		{
			ammo = weapons [weapon_i].GetComponent<WeaponInfo> ().capacity;
			GameObject.Find ("snd_reload").GetComponent<AudioSource> ().Play ();
			cartridges--;
		}
	}

	public void GetCoin()
	{
		// Starting 200 below its anchor, text rising at 500 per second is gone after 0.4 s, versus
		// 2 s at speed 100.
		GameCore.instance.FloatingMessage ("+5 Cr", 500f);
		GameCore.instance.ApplyRewardMeters(5f);
		GameObject.Find ("snd_coin").GetComponent<AudioSource> ().Play ();
	}

	public void CloseTakeover()
	{
		GameObject.Find ("snd_close").GetComponent<AudioSource> ().Play ();
		GameCore.instance.FloatingMessage ("near miss +50 Cr", 100f);
		GameCore.instance.ApplyRewardMeters(50f);

	}

	public void HitPasserBy()
	{
		GameObject.Find ("snd_ricochet").GetComponent<AudioSource> ().Play ();
		GameCore.instance.FloatingMessage ("innocent shot -100", 100f);
		// The penalty goes through ApplyRewardMeters, which stops money at 0.
		GameCore.instance.ApplyRewardMeters(-100f);

	}

	public void HitBadGuy()
	{
		GameObject.Find ("snd_explode").GetComponent<AudioSource> ().Play ();
		GameCore.instance.FloatingMessage ("criminal taken out +200", 100f);
		GameCore.instance.ApplyRewardMeters(200f);
		// Feeds the "criminals shot" HUD counter.
		badguys_shot++;

	}

	/// <summary>
	/// Fires only when the cooldown is exactly 0 and a round is left, then restarts the cooldown.
	/// The empty-gun sound plays whenever ammo is 0 afterwards, including right after the last
	/// round leaves.
	/// </summary>
	public void Shoot(Vector3 pos)
	{
		if (shoot_timer == 0 && ammo > 0) 
		{

			Instantiate (bullet, pos, Quaternion.Euler (0, 0, 0));
			shoot_timer = shoot_timer_value;
			ammo--;

			GameObject.Find ("snd_shoot").GetComponent<AudioSource> ().Play ();
		}

		if (ammo <= 0) 
		{
			GameObject.Find ("snd_gunempty").GetComponent<AudioSource> ().Play ();
		}

	}
		
	/// <summary>
	/// A 2 in 100 chance per call, and only while running, so the enemy's fire rate depends on how
	/// often this is called.
	/// </summary>
	public void ShootCriminal(Vector3 pos)
	{
		if (GameCore.instance.gamestate == "running" && Random.Range(0, 100) < 2) {
			Instantiate (bullet_bad, pos, Quaternion.Euler (0, 0, 0));
			GameObject.Find ("snd_shoot").GetComponent<AudioSource> ().Play ();
		}
	}

	/// <summary>
	/// Clears the cooldown so the next Shoot fires at once.
	/// </summary>
	public void ShootRelease()
	{
		shoot_timer = 0;
	}


}
