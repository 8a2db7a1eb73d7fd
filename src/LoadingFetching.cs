/*
 * Scene navigation and outbound links wired to UI buttons. Each forward load shows the
 * "txt_loading" text, sets Time.timeScale back to 1 and records the current scene in
 * GlobalVars.previous_scene. LoadPreviousScene and the Escape key use that record later to go
 * back. The share methods build Facebook feed and Twitter intent URLs that embed EndlessCore's
 * badguys_shot count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingFetching : MonoBehaviour {	
	
	// Use this for initialization
	public bool process_back_button;
	public bool back_to_prev;
	public string scene_to_go_back;
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
	private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
	private const string TWEET_LANGUAGE = "en";
	
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Unity reports the Android back key as Escape. On the title scene it quits the app, and
		// on any other scene it goes back.
		if (process_back_button && Input.GetKeyDown (KeyCode.Escape)) {
			if (Application.loadedLevelName == "title") {
				Application.Quit();
			} else {
				LoadPreviousScene ();
			}
		}
	}
	
	public void LoadScene(string scene){
		GameObject.Find ("txt_loading").GetComponent<Text> ().enabled = true;
		// Time.timeScale carries over between scenes, so a scene left while paused at zero would
		// otherwise load frozen.
		Time.timeScale = 1;
		GlobalVars.previous_scene = Application.loadedLevelName;
		Application.LoadLevel (scene);
	}
	
	public void LoadSelectedTrack () {
		GameObject.Find ("txt_loading").GetComponent<Text> ().enabled = true;
		string what_track;
		// TrackSelectManager.SelectTrack writes the "track" key. Without it, "game_scene" loads.
		if (PlayerPrefs.HasKey ("track")) {
			what_track = PlayerPrefs.GetString ("track");
		} else {
			what_track = "game_scene";
		}
		Time.timeScale = 1;
		GlobalVars.previous_scene = Application.loadedLevelName;
		Application.LoadLevel (what_track);
	}
	
	public void LoadPreviousScene(){
		GameObject.Find ("txt_loading").GetComponent<Text> ().enabled = true;
		Time.timeScale = 1;
		// previous_scene is not updated here, so going back keeps the return target. back_to_prev
		// chooses it over the fixed scene_to_go_back.
		if (back_to_prev) {
			Application.LoadLevel(GlobalVars.previous_scene);
		} else{
			Application.LoadLevel(scene_to_go_back);
		}
	}
	
	public void FetchUrl(string url){
		Application.OpenURL (url);
	}		
	
	public void ShareToFacebook() {
		// Each value is URL-escaped on its own, so spaces and the embedded count stay inside a
		// single query parameter.
		Application.OpenURL (FACEBOOK_URL +
		                     "?app_id=" + FACEBOOK_APP_ID + 
		                     "&link=" + WWW.EscapeURL("http://play.google.com/store/apps/details?id=com.velnevio.policehighwaychase3d") + 
		                     "&name=" + WWW.EscapeURL("Police Highway Chase 3D") + 
		                     "&caption=" + WWW.EscapeURL("Check this out!") + 
		                     "&description=" + WWW.EscapeURL("I am playing Police Highway Chase 3D, and I have just eliminated " 
		                                                   + EndlessCore.instance.badguys_shot + " criminals! Click here to get this game and see if you can do better!") +
		                     "&redirect_uri=" + WWW.EscapeURL("http://www.facebook.com/"));
	}
	
	public void ShareToTwitter () {
		Application.OpenURL (TWITTER_ADDRESS + 
		                     "?text=" + WWW.EscapeURL("I am playing Police Highway Chase 3D, and I have just eliminated " 
		                                              + EndlessCore.instance.badguys_shot + " criminals! Try and beat me! http://goo.gl/QLfJuC") +
		                     "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
	}
	
	public void AppQuit(){
		// Writes preferences to disk before the app closes.
		PlayerPrefs.Save ();
		Application.Quit ();
	}
}
