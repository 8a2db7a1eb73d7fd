/*
 * Weapon shop that shows one item at a time, with money and the chosen index kept in preferences.
 * UpdateUI spawns a display copy of the current item and shows the buy or drive button based on
 * that copy's bought flag. Buy opens the confirm panel only when money covers the price. Confirm
 * charges the price and saves the balance, and SetItem saves the selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

	public GameObject[] items;
	public GameObject button_buy;
	public GameObject button_drive;
	public GameObject grp_confirm;
	private int item_i=0;
	public int money=2000;
	private GameObject item;
	public string item_name;

	// Use this for initialization
	void Awake () {
		if (PlayerPrefs.HasKey ("money")) {
			money = PlayerPrefs.GetInt ("money");
		} else {
			money = 2000;
		}
		// item_name is the preference key for this shop's selection. A saved index outside items
		// makes UpdateUI match no item.
		if (PlayerPrefs.HasKey (item_name)) {
			item_i = PlayerPrefs.GetInt (item_name);			
		} else { 
			item_i = 0;
		}
		UpdateUI ();
		grp_confirm.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (item != null) {
			// Keeps the display copy at the "itemDisplay" rotation, so turning that object turns
			// the item.
			item.transform.rotation = GameObject.Find ("itemDisplay").transform.rotation;
		}
	}

	void UpdateUI () {
		GameObject.Find ("txt_money").GetComponent<Text> ().text = money + " cr";
		for (int i=0;i<items.Length;i++) {
			if(i==item_i){
				// The previous copy is destroyed first, so only one display copy exists at a time.
				if (item != null) {
					Destroy(item);
				}
				item = (GameObject)Instantiate(items[i],GameObject.Find ("itemDisplayPoint").transform.position,Quaternion.Euler(0,gameObject.transform.eulerAngles.y,0));
				item.transform.parent = GameObject.Find ("itemDisplay").transform;
				if(item.GetComponent<WeaponInfo>().bought==1){
					button_drive.SetActive (true);
					button_buy.SetActive (false);			
				}else{
					button_drive.SetActive (false);
					button_buy.SetActive (true);
					GameObject.Find ("txt_price").GetComponent<Text> ().text = items[i].GetComponent<WeaponInfo>().price  + " cr";
				}
				string str = items[i].GetComponent<WeaponInfo>().brand + "\n\ncartridge: " + items[i].GetComponent<WeaponInfo>().capacity + "\nrepeat: " + items[i].GetComponent<WeaponInfo>().repeat_time + "\n";
				GameObject.Find ("txt_description").GetComponent<Text> ().text = str;
				

			}
		}
	}

	public void Next () {
		// Wraps at both ends: with three items, Next goes from 2 to 0 and Prev goes from 0 to 2.
		if (item_i < items.Length - 1) {
			item_i++;
		} else {
			item_i = 0;
		}
		UpdateUI ();
		grp_confirm.SetActive (false);
	}

	public void Prev () {
		if (item_i > 0) {
			item_i--;
		} else {
			item_i = items.Length - 1;
		}
		UpdateUI ();
		grp_confirm.SetActive (false);
	}

	public void Buy () {
		if (money >= item.GetComponent<WeaponInfo>().price) {
			grp_confirm.SetActive (true);
			button_drive.SetActive (false);
			button_buy.SetActive (false);
			GameObject.Find ("txt_confirm").GetComponent<Text> ().text = "buy this item for " + items [item_i].GetComponent<WeaponInfo> ().price + " cr?";
		} else {
			GameObject.Find ("txt_price").GetComponent<Text> ().text = "not enough money";
		}
	}

	public void Confirm () {
		// The bought flag is set on the display copy, whose Buy saves the brand's key, so every
		// later copy loads it in Awake. The price comes from the prefab.
		item.GetComponent<WeaponInfo> ().Buy ();
		money = money - items [item_i].GetComponent<WeaponInfo> ().price;
		grp_confirm.SetActive (false);
		UpdateUI ();
		PlayerPrefs.SetInt ("money", money);
		PlayerPrefs.Save ();

	}

	public void Cancel () {
		grp_confirm.SetActive (false);
		UpdateUI ();
	}

	public void SetItem () {
		PlayerPrefs.SetInt (item_name, item_i);
		PlayerPrefs.Save ();

	}

	public void Reset () {
		// Clears every preference, including route progress, money and purchases, then reloads the
		// scene.
		PlayerPrefs.DeleteAll ();
		Application.LoadLevel (Application.loadedLevel);
	}


}
