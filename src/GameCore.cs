/*
 * Holds the shared session state for a drive: money, the chosen car and its instance, the game
 * state string and the on-screen messages. Awake loads the car index, money, steering, game type
 * and graphics choice from PlayerPrefs and sets the static instance. Start hides the HUD parts
 * that the game type and steering don't use. Money is kept twice: as the int that is shown and
 * saved, and as the float moneyf that small per-frame rewards accumulate into. The message methods
 * set a timer that Update turns into a fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameCore : MonoBehaviour {

	public static GameCore instance;

	public GameObject car;
	public GameObject[] cars;
	public Transform[] spawn_points;
	public GameObject floating_message;

	public int money = 2000;

	private string game_type = "checkpoint";
	private string steering_type = "arrows";
	private string gfx_type = "shadow_on";

	public int car_i;
	private int spawn_i;

	public float timer = 0f;

	private float   color_timer = 0;
	private float   center_color_timer = 0;
	private float   msg_time = 0;
	private float   center_msg_time = 0;

	public float moneyf;

	public Color clr_set;
	public Color clr_transparent;

	/// <summary>
	/// Compared to "running" to gate gameplay; the endings set "crashed", "finished" or "out of
	/// fuel".
	/// </summary>
	public string gamestate = "running";

	private bool penalty = false;

	// Use this for initialization
	void Awake () 
	{
		// Set in Awake so that other scripts' Start methods can use it.
		instance = this;

		if (PlayerPrefs.HasKey ("car")) 
		{
			car_i = PlayerPrefs.GetInt ("car");
		} 
		else 
		{
			car_i = 0;
		}

		if (PlayerPrefs.HasKey ("money")) 
		{
			money = PlayerPrefs.GetInt ("money");
		} 
		else 
		{
			money = 2000;
		}

		if (PlayerPrefs.HasKey ("steering")) 
		{
			steering_type = PlayerPrefs.GetString ("steering");
		} 
		else 
		{
			// No saved steering means tilt, not the field's "arrows" initial value.
			steering_type = "tilt";
		}

		if (PlayerPrefs.HasKey ("gametype")) 
		{
			game_type = PlayerPrefs.GetString ("gametype");
		} 
		else 
		{
			game_type = "checkpoint";
		}

		if (PlayerPrefs.HasKey ("graphics")) 
		{
			gfx_type = PlayerPrefs.GetString ("graphics");
		} 
		else 
		{
			gfx_type = "shadow_on";
		}

		// moneyf starts equal to the loaded money.
		moneyf = money;

	}

	void Start()
	{
		if (game_type == "freedrive") 
		{
			GameObject.Find ("txt_time").SetActive (false);
			GameObject.Find ("img_coin").SetActive (false);
			GameObject.Find ("txt_message").GetComponent<Text> ().enabled = false;
			GameObject.Find ("txt_message_center").GetComponent<Text> ().enabled = false;
			GameObject.Find ("Checkpoint").SetActive (false);
			GameObject.Find ("arrow").SetActive (false);
		}

		//player input setup
		if (steering_type == "arrows") 
		{
			GameObject.Find ("img_wheel").SetActive (false);

		}

		if (steering_type == "tilt") 
		{
			GameObject.Find ("btn_right").SetActive (false);
			GameObject.Find ("btn_left").SetActive (false);
			GameObject.Find ("img_wheel").SetActive (false);
			MyInput.instance.use_accelerometer = true;

		}

		if (steering_type == "wheel") 
		{
			GameObject.Find ("btn_right").SetActive (false);
			GameObject.Find ("btn_left").SetActive (false);
			GameObject.Find ("img_wheel").SetActive (true);
			MyInput.instance.use_wheel = true;
		}





	}
	
	// Update is called once per frame
	void Update () 
	{
		GameObject.Find ("txt_money").GetComponent<Text> ().text = money.ToString () + " Cr";
		// The fade follows the timer ratio: a 5 s message 2.5 s in has t = 0.5, halfway to
		// transparent.
		GameObject.Find ("txt_message").GetComponent<Text> ().color = Color.Lerp (clr_transparent, clr_set, color_timer / msg_time);
		GameObject.Find ("txt_message_center").GetComponent<Text> ().color = Color.Lerp (clr_transparent, clr_set, center_color_timer / center_msg_time);
		Timer ();

	}

	void Timer()
	{
		if (timer > 0) 
		{
			timer -= Time.deltaTime;

		} 
		else 
		{
			timer = 0;
		}

		if (color_timer > 0) 
		{
			color_timer -= Time.deltaTime;
		} 
		else 
		{
			color_timer = 0;
		}

		if (center_color_timer > 0) 
		{
			center_color_timer -= Time.deltaTime;
		} 
		else 
		{
			center_color_timer = 0;
		}
	}

	public void SetTime(float set_time)
	{
		timer = set_time;
	}

	public void SetMessage(string message, int t)
	{
		GameObject.Find ("txt_message").GetComponent<Text> ().text = message;
		GameObject.Find ("txt_message").GetComponent<Text> ().color = clr_set;
		color_timer = t;
		msg_time = t;
	}

	public void SetMessageCenter(string message, int t)
	{
		GameObject.Find ("txt_message_center").GetComponent<Text> ().text = message;
		GameObject.Find ("txt_message_center").GetComponent<Text> ().color = clr_set;
		center_color_timer = t;
		center_msg_time = t;
	}

	public void FloatingMessage(string message, float spd)
	{
		// Spawned on the Canvas at y = -200; FadingMsg moves it up by spd per second and destroys
		// it once y passes 0, so spd 100 shows it for 2 s.
		GameObject _fm = Instantiate (floating_message, Vector3.zero, Quaternion.Euler (0, 0, 0)) as GameObject;
		_fm.transform.SetParent(GameObject.Find("Canvas").transform);
		_fm.transform.GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

		//set position to be around the null move, on top of the car
		_fm.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f,-200,1f);

		_fm.GetComponent<Text>().text = message;
		_fm.GetComponent<FadingMsg>().movement = new Vector2(0f, spd);
	}

	public void BlinkMessage(string message)
	{
		GameObject.Find ("txt_message_blink").GetComponent<Text> ().text = message;
		// Sin swings between -1 and 1 and Lerp clamps t, so the text is fully transparent for half
		// of each roughly 1.26 s cycle.
		GameObject.Find ("txt_message_blink").GetComponent<Text> ().color = Color.Lerp (clr_transparent, clr_set, Mathf.Sin(Time.time * 5f));
	}

	public void BlinkMessageOff()
	{
		GameObject.Find ("txt_message_blink").GetComponent<Text> ().color = clr_transparent;
	}


	public void ApplyPenalty()
	{
		penalty = true;
		// Money never drops below zero. Both totals change, so the next ApplyRewardMeters keeps
		// the loss.
		money -= 200;
		moneyf -= 200;

		if (money < 0) 
		{
			money = 0;
			moneyf = 0;
		}

		SetMessage ("Time out! -$200", 5);

	}

	public void ApplyReward(string msg, int reward)
	{
		penalty = false;
		// Restarts the 120 s timer, adds the reward to both totals and saves at once.
		SetTime (120f);
		moneyf += reward;
		money += reward;
		PlayerPrefs.SetInt ("money", money);
		PlayerPrefs.Save ();

		SetMessageCenter (msg + " + " + reward.ToString() + " Cr", 5);

	}

	public void ApplyRewardMeters(float reward)
	{
		// Adds to the float total and rounds for display: 10.4 plus 0.3 gives 10.7, shown as 11. A
		// result of 0 or less sets both totals to 0.
		if(moneyf + reward > 0)
		{
			moneyf += reward;
			money = Mathf.RoundToInt(moneyf);
		}
		else
		{
			moneyf = 0;
			money = 0;
		}
	}

	public void CheckpointReached()
	{

		penalty = false;
		SetTime (120f);
		// Both totals get the bonus, so the next ApplyRewardMeters keeps it.
		moneyf += 100;
		money += 100;
		PlayerPrefs.SetInt ("money", money);
		PlayerPrefs.Save ();
		SetMessage ("Checkpoint reached! +$100", 5);
	}

	//re-orientation of car in case of rolls
	public void RepositionCar()
	{
		// Keeps only the yaw, dropping roll and pitch, so the car sits upright facing the same
		// way.
		car.transform.rotation = Quaternion.Euler(0,car.transform.eulerAngles.y,0);

	}
}
