/*
 * Shows one car at a time in the garage and lets the player browse, buy and select it. car_i and
 * money come from PlayerPrefs. UpdateUI rebuilds the displayed instance along with the price,
 * buttons and stats text for car_i. Buying goes through Buy, which opens a confirm panel, then
 * Confirm or Cancel. SetCar saves the chosen index, which GameCore reads on its next Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GarageManager : MonoBehaviour {

	public GameObject[] cars;
	public GameObject button_buy;
	public GameObject button_drive;
	public GameObject grp_confirm;


	private int car_i;
	private GameObject car;

	public int money = 2000;

	// Use this for initialization
	void Awake () 
	{
		if (PlayerPrefs.HasKey ("money")) 
		{
			money = PlayerPrefs.GetInt ("money");
		} 
		else 
		{
			money = 2000;
		}

		if (PlayerPrefs.HasKey ("car")) 
		{
			car_i = PlayerPrefs.GetInt ("car");

		} 
		else 
		{
			car_i = 0;
		}

		UpdateUI ();

		grp_confirm.SetActive(false);

	}

	void Update()
	{
		if (car != null) 
		{
			// The display car follows the CarDisplay rotation each frame.
			car.transform.rotation = GameObject.Find ("CarDisplay").transform.rotation;
		}
	}

	void UpdateUI()
	{
		GameObject.Find ("txt_money").GetComponent<Text> ().text = money.ToString () + " cr";

		// Only the entry at car_i does work; the previous display car is destroyed before the new
		// one is made.
		for (int i = 0; i < cars.Length; i++)
		{
			if (i == car_i) 
			{
				if (car != null) 
				{
					Destroy (car);
				}

				car = Instantiate (cars [i], GameObject.Find ("CarDisplayPoint").transform.position, Quaternion.Euler(0,gameObject.transform.eulerAngles.y, 0)) as GameObject;
				car.transform.parent = GameObject.Find ("CarDisplay").transform;

				//update display with car bought/price info
				if (car.GetComponent<CarInfo> ().bought == 1) {
					button_drive.SetActive (true);
					button_buy.SetActive (false);
				} else {
					button_drive.SetActive (false);
					button_buy.SetActive (true);
					GameObject.Find ("txt_price").GetComponent<Text> ().text = cars [i].GetComponent<CarInfo> ().price.ToString () + " cr";
				}

				//update text
				string message = cars[i].GetComponent<CarInfo>().brand + "\n\n" +
                            "v max: " + cars[i].GetComponent<CarInfo>().max_speed.ToString() + "\n" +
								"handling: " + cars[i].GetComponent<CarInfo>().handling.ToString() + "\n" +
								"acceleration: " + cars[i].GetComponent<CarInfo>().acceleration.ToString() + "\n";

				GameObject.Find ("txt_description").GetComponent<Text> ().text = message;
			}


		}
	}

	public void Next()
	{
		// Wraps from the last car to the first; Prev wraps the other way.
		if (car_i < cars.Length - 1) 
		{
			car_i++;
		} 
		else 
		{
			car_i = 0;
		}

		UpdateUI ();
		grp_confirm.SetActive (false);
	}

	public void Prev()
	{
		if (car_i > 0) 
		{
			car_i--;

		} 
		else 
		{
			car_i = cars.Length - 1;
		}

		UpdateUI ();
		grp_confirm.SetActive (false);
	}

	public void Buy()
	{
		// Only opens the confirm panel; money changes in Confirm.
		if (money >= car.GetComponent<CarInfo> ().price) 
		{
			grp_confirm.SetActive (true);
			button_drive.SetActive(false);
			button_buy.SetActive(false);
			GameObject.Find ("txt_confirm").GetComponent<Text> ().text = "buy this car for " + cars [car_i].GetComponent<CarInfo> ().price.ToString () + " cr?";


		} 
		else 
		{
			GameObject.Find ("txt_price").GetComponent<Text> ().text = "not enough money";
		}
	}

	public void Confirm()
	{
		// Buy is called on the displayed instance, then the price is deducted and saved.
		car.GetComponent<CarInfo> ().Buy ();
		money = money - cars [car_i].GetComponent<CarInfo> ().price;
		grp_confirm.SetActive (false);
		UpdateUI ();

		PlayerPrefs.SetInt ("money", money);
		PlayerPrefs.Save ();
	}

	public void Cancel()
	{
		grp_confirm.SetActive (false);
		UpdateUI ();
	}

	public void SetCar()
	{
		PlayerPrefs.SetInt ("car", car_i);
		PlayerPrefs.Save ();
	}

	public void Reset()
	{
		// Clears every saved preference, then reloads this scene so Awake falls back to defaults.
		PlayerPrefs.DeleteAll();
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex,LoadSceneMode.Single); //Reload this scene
	}

}
