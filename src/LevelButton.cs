/*
 * One city button on a route map, with progress kept in the "car_at" preference. In Awake the
 * button in the car's current city unlocks every button in may_goto, and Start then sets the
 * padlock and car icons. This relies on Unity running every Awake before any Start. SetLevel
 * either picks the start city on a new game or, for an unlocked city, saves the "from:to" leg and
 * loads the race.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
	
	public bool is_start;
	public bool unlocked;
	public Image self;
	public Image padlock;
	public Image car;
	public GameObject[] may_goto;
	
	private string city_name;
	private string car_at;
	
	// Use this for initialization
	void Awake () {

		if (PlayerPrefs.HasKey ("car_at")) {
			car_at = PlayerPrefs.GetString ("car_at");
		} else {
			// "none" marks a game with no start city yet. LevelSelectManager writes the same value
			// on reset.
			car_at = "none";
		}
		city_name = GetComponentInChildren<Text> ().text;
		if (city_name == car_at) {
			foreach (GameObject g in may_goto) {
				g.GetComponent<LevelButton>().unlocked = true;
			}
		}
	}

	void Start () {
		if (city_name == car_at) {
			padlock.enabled = false;
			self.enabled = false;
		} else {
			car.enabled = false;
		}
		if (unlocked) {
			padlock.enabled = false;
		}
		if (is_start && car_at == "none") {
			padlock.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetLevel () {
		if (is_start && car_at == "none") {
			car_at = city_name;
			PlayerPrefs.SetString ("car_at", city_name);

			Application.LoadLevel(Application.loadedLevel);
		}
		if (unlocked) {
			// Saved as origin and destination, so a car in A and this button in B give "A:B".
			PlayerPrefs.SetString ("level", car_at + ":" + city_name);
			GameObject.Find ("txt_loading").GetComponent<Text> ().enabled = true;
			Time.timeScale = 1;
			GlobalVars.previous_scene = Application.loadedLevelName;
			Application.LoadLevel ("game_scene");

		}
	}
}
