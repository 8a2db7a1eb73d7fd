/*
 * Maps two toggles to the "graphics" preference: tgl_arrows means "shadows_on" and tgl_tilt means
 * "shadows_off". A missing key defaults to shadows on.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsManager : MonoBehaviour {
	
	public Toggle tgl_arrows;
	public Toggle tgl_tilt;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("graphics")) {
			if(PlayerPrefs.GetString("graphics")=="shadows_on"){
				tgl_arrows.isOn = true;
			}
			if(PlayerPrefs.GetString("graphics")=="shadows_off"){
				tgl_tilt.isOn = true;
			}
		} else {
			PlayerPrefs.SetString("graphics","shadows_on");
			tgl_arrows.isOn = true;
		}

	
	}
	
	public void UpdateOptions () {
		if(tgl_arrows.isOn){
			PlayerPrefs.SetString("graphics","shadows_on");
		}
		// Checked second, so "shadows_off" is saved when both toggles are on.
		if(tgl_tilt.isOn){
			PlayerPrefs.SetString("graphics","shadows_off");
		}
		PlayerPrefs.Save ();
	}
}
