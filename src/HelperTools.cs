using UnityEngine;

public static class HelperTools {
	/// <summary>
	/// Formats seconds as "mm:ss" and truncates the fraction. For example, 125.7 gives "02:05".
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
		public static string timeString2(float timer){
			// Zero means no time was recorded, so a placeholder is shown instead of "00:00:00".
			if(timer==0) return "--:--:--";
			int minutes = Mathf.FloorToInt (timer / 60F);
			int seconds = (int) (timer - minutes*60);
			// For example, 65.37 splits into 1 min, 5 s and 37 cs. Float error can make the last
			// part 36.
			float rest_float_sec = (timer-(minutes*60+seconds))*100;
			int centiseconds = (int) rest_float_sec;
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
		/// Countdown label: shows the whole seconds within the minute, or "go" when that part is
		/// zero. For example, 3.9 shows "3".
		/// </summary>
		public static string timeString3(float timer){
			int minutes = Mathf.FloorToInt (timer / 60F);
			int seconds = (int) (timer - minutes*60);
			string str_min = minutes.ToString();
			if(minutes<10)
				str_min = "0" + str_min;
			if(seconds==0) return "go";
			else return seconds.ToString();
		}
}
