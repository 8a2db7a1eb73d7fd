using UnityEngine;

public class SideCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// When an "Opponent" leaves this trigger, the current takeover ends.
	/// </summary>
	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "Opponent"){
			EndlessCore.instance.CloseTakeover();
		}
	}
}
