/*
 * Checks the rules and error paths with Play's helpers. Drive opens game_scene with every spawner
 * shut, Spawn and Pick bring in only the traffic or pickup that a case needs, and Steer shifts the
 * car in one tilted frame. Money, power, ammo and messages are read from GameCore, EndlessCore and
 * UI texts.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the features rest on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void Garage_buy_needs_the_money_and_no_only_closes()
	{
		Open("garage");
		// Interceptor costs more than 2000 cr, so no confirm opens, and no on a confirm only
		// closes it.
		Run("tap btn_prev", "tap button_buy");
		Assert.Equal("not enough money", Text("txt_price"));
		Assert.False(Shown("grp_confirm"));
		Run("tap btn_prev", "tap button_buy", "tap btn_no");
		Assert.Equal((false, "2000 cr", false), (Shown("grp_confirm"), Text("txt_money"), PlayerPrefs.HasKey("Sedan_bought")));
	}

	[Fact]
	public void Map_reset_yes_forgets_the_city_and_no_only_closes()
	{
		PlayerPrefs.SetString("car_at", "Brest");
		Open("map");
		// No keeps Brest, while yes sets car_at to none and unlocks Brest.
		Run("tap btn_reset");
		Assert.True(Shown("grp_reset"));
		Run("tap btn_reset_no");
		Assert.Equal(("Brest", false), (PlayerPrefs.GetString("car_at"), Shown("grp_reset")));
		Run("tap btn_reset", "tap btn_reset_yes");
		Assert.Equal(("none", false), (PlayerPrefs.GetString("car_at"), Padlock("Brest")));
	}

	[Fact]
	public void Route_distance_is_found_either_way_and_the_first_match_stands()
	{
		PlayerPrefs.SetString("car_at", "Orleans");
		Open("map");
		Run("tap Angers");
		// Either direction of a route matches, and the first matching entry gives 222000 m.
		Assert.Equal(("Orleans:Angers", 222000f), (PlayerPrefs.GetString("level"), Object.FindObjectOfType<RoadSegment>().total_distance_m));
	}

	[Fact]
	public void Shots_pay_200_for_the_criminal_and_cost_100_for_a_passer_by_never_below_0()
	{
		PlayerPrefs.SetInt("money", 50);
		Drive("Brest:Rennes");
		EndlessCarController passer = Spawn(false);
		// The passer-by costs 100, but 50 - 100 stops at 0 and the car survives. The criminal pays
		// 0 + 200 = 200 and is destroyed.
		Shoot(passer);
		Assert.Equal(0, gc.money);
		Assert.True(passer);
		GameObject.Destroy(passer.gameObject);
		EndlessCarController criminal = Spawn(true);
		Run("frames 1");
		Assert.Equal("criminal ahead", Text("txt_message_blink"));
		Shoot(criminal);
		Assert.Equal((200, 1, false, "criminals shot: 1"), (gc.money, ec.badguys_shot, ec.badguy_active, Text("txt_criminals")));
		Assert.False(criminal);
	}

	[Fact]
	public void Each_shot_taken_costs_power_and_the_fifth_ends_the_run_officer_down()
	{
		Drive("Brest:Rennes");
		Time.timeScale = 0;
		// At time scale 0 the car stands still. Bullets are added until hit of them are active,
		// and each hit takes one power, from 5 down to 0.
		for (int hit = 1; hit <= 5; hit++)
		{
			while (GameObject.FindGameObjectsWithTag("BulletBad").Length < hit) ec.ShootCriminal(gc.car.transform.position);
			Run("frames 1");
			Assert.Equal(5 - hit, ec.power);
		}
		Assert.Equal(("officer down", 0f), (Text("txt_message_end"), GameObject.Find("img_power").GetComponent<Power>().power));
	}

	[Fact]
	public void A_close_pass_pays_50_and_hitting_traffic_ends_the_run_crashed()
	{
		Drive("Brest:Rennes");
		EndlessCarController passer = Spawn(false);
		// Passing 2 units beside the car pays 2000 + 50 = 2050, and driving in line with the next
		// one crashes.
		Steer(passer.transform.position.x - 2);
		Run("frames 320");
		Assert.Equal(2050, gc.money);
		Assert.Contains("snd_close", Engine.played);
		Steer(Spawn(false).transform.position.x);
		Run("frames 320");
		Assert.Equal(("crashed", 2050), (Text("txt_message_end"), PlayerPrefs.GetInt("money")));
		Assert.Contains("snd_crash", Engine.played);
	}

	[Fact]
	public void An_empty_tank_ends_the_run_out_of_fuel_and_saves_the_money()
	{
		Drive("Brest:Rennes");
		Run("hold btn_gas", "frames 1600");
		Assert.Equal(("out of fuel", gc.money), (Text("txt_message_end"), PlayerPrefs.GetInt("money")));
	}

	[Fact]
	public void Freedrive_pays_a_stunt_once_and_a_canister_refuels_with_its_sound()
	{
		PlayerPrefs.SetString("gametype", "freedrive");
		Drive("Brest:Rennes");
		Steer(-13.9f);
		Steer(-4.1f);
		// Freedrive pays only the stunt here: 2000 + 300 = 2300.
		Run("frames 30");
		Assert.Equal(2300, gc.money);
		Pick(ec.fuel_object);
		Assert.Contains("snd_fuel", Engine.played);
	}

	[Fact]
	public void Penalty_takes_200_never_below_0_and_the_loss_stays_at_the_next_coin()
	{
		PlayerPrefs.SetInt("money", 300);
		Drive("Brest:Rennes");
		// A penalty stops at 0, so the money runs 300, 100, then 105 after a coin, 0, and 5 after
		// another coin.
		gc.ApplyPenalty();
		Assert.Equal((100, "Time out! -$200"), (gc.money, Text("txt_message")));
		Pick(ec.coins_object);
		Assert.Equal(105, gc.money);
		gc.ApplyPenalty();
		Assert.Equal(0, gc.money);
		Pick(ec.coins_object);
		Assert.Equal(5, gc.money);
	}

	[Fact]
	public void Steering_follows_the_saved_mode_and_the_wheel_springs_back_within_its_limit()
	{
		PlayerPrefs.SetString("steering", "arrows");
		Drive("Brest:Rennes");
		Assert.False(Shown("img_wheel"));
		Run("hold btn_right", "frames 5", "release btn_right");
		Assert.Equal(-8, CarX, 3);
		PlayerPrefs.SetString("steering", "wheel");
		Drive("Brest:Rennes");
		Assert.False(Shown("btn_right"));
		SteeringWheel wheel = Object.FindObjectOfType<SteeringWheel>();
		Run("turn 90", "frames 20");
		Assert.Equal(0.25f, MyInput.instance.h, 3);
		Assert.Equal(-8.1f, CarX, 1);
		// Released, the wheel returns to 0 and the car stops drifting. A turn of -10 from 355 is
		// dropped, so 355 stays.
		Run("release img_wheel", "frames 20");
		float x = CarX;
		Run("frames 5");
		Assert.Equal((0f, x), (wheel.total_angle, CarX));
		wheel.total_angle = 355;
		Run("turn -10");
		Assert.Equal(355, wheel.total_angle);
	}
}
