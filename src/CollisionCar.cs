/*
 * Sends trigger contacts to EndlessCore by tag. An Untagged object crashes on opponents, is shot
 * by BulletBad, and collects and destroys coins, canisters and ammo.
 */
using UnityEngine;

public class CollisionCar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag=="Opponent" && this.gameObject.tag=="Untagged")
		{
			EndlessCore.instance.CarCrash();

		}
		
		if (other.gameObject.tag=="BulletBad" && this.gameObject.tag=="Untagged")
		{
			EndlessCore.instance.GotShot();
		}		
		
		if (other.gameObject.tag=="Coin" && this.gameObject.tag=="Untagged")
		{
			EndlessCore.instance.GetCoin();
			Destroy(other.gameObject);
		}		
		
		if (other.gameObject.tag=="Canister" && this.gameObject.tag=="Untagged")
		{
			EndlessCore.instance.Refuel();
			Destroy(other.gameObject);
		}		
		
		if (other.gameObject.tag=="Ammo" && this.gameObject.tag=="Untagged")
		{
			EndlessCore.instance.GetAmmo();
			Destroy(other.gameObject);
		}		
		
		// When a Bullet hits an Opponent-tagged object, the car controller's flags decide the
		// outcome. An obstacle reports a passer-by hit and only the bullet is destroyed. A bad guy
		// first clears badguy_active, then the hit is reported, and both objects are destroyed.
		if (other.gameObject.tag=="Bullet" && this.gameObject.tag=="Opponent")
		{
			if (this.gameObject.GetComponent<EndlessCarController>().is_obstacle == true)
			{
				EndlessCore.instance.HitPasserBy();
				Destroy(other.gameObject);
			}
			
			if (this.gameObject.GetComponent<EndlessCarController>().is_badguy == true)
			{
				EndlessCore.instance.badguy_active = false;
				EndlessCore.instance.HitBadGuy();
				Destroy(this.gameObject);
				Destroy(other.gameObject);
			}
		}
		
	}
}
