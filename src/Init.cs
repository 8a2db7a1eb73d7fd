using UnityEngine;

public class Init : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Bootstrap scene that hands straight over to the title scene.
		Application.LoadLevel ("title");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
