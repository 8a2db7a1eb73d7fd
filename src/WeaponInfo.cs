/*
 * Weapon stats plus a bought flag saved under the key brand + "_bought". Awake restores the flag
 * and Buy sets it to 1 and saves it, so each brand needs a distinct name.
 */
using UnityEngine;

public class WeaponInfo : MonoBehaviour {


	public int price = 1000;
	public string brand;
	public int capacity = 120;
	public int bought;
	public float repeat_time;
	public float feature3;
	public float feature4;

	// Use this for initialization
	void Awake () {
		if (PlayerPrefs.HasKey (brand + "_bought")) {
			bought = PlayerPrefs.GetInt (brand + "_bought");
		} 
	}

	public void Buy () {
		bought = 1;
		PlayerPrefs.SetInt (brand+"_bought", bought);
		PlayerPrefs.Save ();
	}


}
