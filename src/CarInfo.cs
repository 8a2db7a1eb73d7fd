/*
 * Stores a car's stats and price. It saves the bought flag in PlayerPrefs under the brand followed
 * by _bought and reads it back in Awake.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour {

	public string brand;
	public int price = 1000;
	public int bought;
	
	public int max_speed;
	public int handling;
	public int acceleration;
	
	public int motor_max = 120;
	
	void Awake () {
		if (PlayerPrefs.HasKey(brand+"_bought"))
			{
				bought = PlayerPrefs.GetInt(brand+"_bought") ; 
			}
	}
	
	public void Buy()
	{
		bought = 1;
		PlayerPrefs.SetInt(brand+"_bought", bought);
		PlayerPrefs.Save();
	}
}
