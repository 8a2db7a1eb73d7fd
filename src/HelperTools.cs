/*
 * Static formatters that turn a time in seconds into zero-padded display text in three forms:
 * minute:second, minute:second:centisecond, and a countdown.
 */
using UnityEngine;

public static class HelperTools {
	/// <summary>
	/// Minutes are floored and the leftover seconds truncated, then each part is padded to two
	/// digits, so 125.7 gives 2 and 5 and prints "02:05". Padding only adds digits, so 100 minutes
	/// or more print three.
	/// </summary>
	public static string timeString(float timer){
			int minutes = Mathf.FloorToInt (timer / 60F);
			int seconds = (int) (timer - minutes*60);
			string str_min = minutes.ToString();
			string str_sec = seconds.ToString();
			if(minutes<10)
				str_min = "0" + str_min;
			if(seconds<10)
				str_sec = "0" + str_sec;
			return str_min + ":" + str_sec;
		}
		public static string timeStringCentiseconds(float timer){
			// Exactly zero is read as no time recorded and shown as dashes, not "00:00:00".
			if(timer==0) return "--:--:--";
			// For example, 65.37 splits into 1 min, 5 s and 37 cs; rounding the whole in
			// centiseconds first keeps float error from losing one.
			int total_centiseconds = Mathf.RoundToInt (timer * 100);
			int minutes = total_centiseconds / 6000;
			int seconds = total_centiseconds / 100 % 60;
			int centiseconds = total_centiseconds % 100;
			string str_min = minutes.ToString();
			string str_sec = seconds.ToString();
			string str_csec = centiseconds.ToString();
			if(minutes<10)
				str_min = "0" + str_min;
			if(seconds<10)
				str_sec = "0" + str_sec;
			if(centiseconds<10)
				str_csec = "0" + centiseconds;
			return str_min + ":" + str_sec + ":" + str_csec;
		}
		/// <summary>
		/// Only the seconds within the current minute are shown, so 3.4 gives "3" and 0.6 truncates
		/// to 0 and gives "go".
		/// </summary>
		public static string countdownString(float timer){
			int minutes = Mathf.FloorToInt (timer / 60F);
			int seconds = (int) (timer - minutes*60);
			if(seconds==0) return "go";
			else return seconds.ToString();
		}
}
