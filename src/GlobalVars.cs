/*
 * Static values kept across scene loads: a rated flag, an ad counter and the previous scene name.
 */
using UnityEngine;

public static class GlobalVars 
{

	public static bool rated = false;
	public static int ad_counter = 0;
	public static string previous_scene = "title";
}
