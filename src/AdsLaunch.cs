using UnityEngine;

/// <summary>
/// Attaching this component has no effect; both callbacks are empty.
/// </summary>
public class AdsLaunch : MonoBehaviour {

		void Start () {


		}
		
		// Update is called once per frame
		void Update () {
		
		}
}
