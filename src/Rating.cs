/*
 * Counts this object's starts in the "launches" preference and opens the rating panel on the
 * second and fifth count, unless GlobalVars.rated is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rating : MonoBehaviour {
	
	public GameObject grp_rate;
	
	// Use this for initialization
	void Start () {
		int count;
		if(PlayerPrefs.HasKey("launches")){
			count = PlayerPrefs.GetInt ("launches");			
		}else{
			// The first run counts as 1 and saves 2, so the prompt appears on the next start.
			count = 1;
		}

		MonoBehaviour.print(count);

		if (count == 2 || count == 5) {
			if (!GlobalVars.rated) {
				grp_rate.SetActive (true);
			}
		}
		count++;


		PlayerPrefs.SetInt("launches",count);
		PlayerPrefs.Save ();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CloseDialog(){
		grp_rate.SetActive (false);		
		GlobalVars.rated = true;
	}
}
