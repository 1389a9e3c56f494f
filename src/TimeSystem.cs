/*
 * Counts down a per-level time limit and shows it as mm:ss. When it reaches zero it sets the
 * static timeup flag, calls MissionFail on the GameController attached to the same object and
 * stops counting. ReSetTime restarts the countdown from the level's full time.
 */
using UnityEngine;
using UnityEngine.UI;
public class TimeSystem : MonoBehaviour {
	public Text timer;
	public float time;
	string timeFormat;
	public static bool timeup;
	bool check;
	int[] time_array;
	void Start () {
		timeup = false;
		// One countdown in seconds per level, indexed by ScrollerHandler.LevelNumber, so
		// that index must stay within 0 to 10.
		time_array = new int[11] {150,150,200,200,280,200,220,220,200,220,220};
		time = time_array[ScrollerHandler.LevelNumber];
		check = true;
	}
	void Update () {
		if (check) {
			time -= Time.deltaTime;
			// Example: 199.4 seconds shows as 03:19; fractional seconds are dropped.
			int minutes = (int)(time / 60);
			int second = (int)(time % 60);
			timeFormat = string.Format ("{0:00}:{1:00}", minutes, second);
			timer.text = timeFormat;
			if (time <= 0) {
				timeup = true;
				GetComponent<GameController> ().MissionFail ();
				// Stops the countdown so MissionFail runs only once until ReSetTime is called.
				check = false;
			}
		}

	}
	public void ReSetTime(){
		check = true;
		time = time_array[ScrollerHandler.LevelNumber];
	}
}
