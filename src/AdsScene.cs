/*
 * Holds an inspector-set ad interval and a ShowPopup method with an empty body.
 */
using UnityEngine;

public class AdsScene : MonoBehaviour {

	public int ad_interval;

	public void ShowPopup()
	{
		
	}
}
