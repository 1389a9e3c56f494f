/*
 * Drives a horizontal level-select carousel. Each frame it finds the button nearest a centre
 * marker and eases the panel toward it while no drag is in progress. Whichever button sits within
 * 150 world units of the centre is shown as the selected level, and the static LevelNumber is set
 * to its index for TimeSystem and VehicleInput to read. On start it reads saved unlock progress
 * and the sound setting from PlayerPrefs to show lock overlays and mute or unmute audio. StartDrag
 * and EndDrag must be called around a drag so snapping pauses while the panel is moved by hand.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScrollerHandler : MonoBehaviour {
	public RectTransform panel;
	public Button[] btn;
	public GameObject[] locks;
	public RectTransform centre;
	/// <summary>
	/// Holds each button's horizontal distance to the centre marker and is refilled every frame;
	/// Start sizes it to btn.Length.
	/// </summary>
	private float[] distance;
	/// <summary>
	/// True between StartDrag and EndDrag; while it is set, Update stops pulling the panel toward
	/// the nearest button.
	/// </summary>
	private bool dragging;
	/// <summary>
	/// Spacing between neighbouring buttons in the panel's anchored space. It is measured from the
	/// first two buttons only, so all buttons are treated as evenly spaced.
	/// </summary>
	private int btnDistance;
	private int minButtonNum;
	public Image Dot;
	public Sprite[] AllDots;
	/// <summary>
	/// Read from the "Locked" key; levels with an index up to this value get no lock overlay.
	/// </summary>
	int unlockedLevels;
	/// <summary>
	/// Static, so the selection survives scene loads; this carousel only ever sets it to 0 through
	/// 9.
	/// </summary>
	public static int LevelNumber;
	public GameObject loading;
	public AudioSource source;
	public AudioSource[] sources;
	public AudioClip clickSound;
	void Start(){
		// Starts at the first level and stays 0 until some button comes within range of the
		// centre.
		LevelNumber = 0;
		// Restores normal speed in case the scene that loaded this one left time paused or scaled.
		Time.timeScale = 1;
		distance = new float[btn.Length];
		MoPubAds.showAd (MoPubAds._interstitialOnStartId);
		// Example: buttons at anchored x 0 and 300 give a spacing of 300, so button 2 is centred
		// when the panel sits at -600. At least two buttons are required.
		btnDistance = (int)Mathf.Abs(btn [1].GetComponent<RectTransform> ().anchoredPosition.x - btn [0].GetComponent<RectTransform> ().anchoredPosition.x);
		// GetInt returns 0 when the key was never saved, so on a fresh install only level 0 is
		// open.
		unlockedLevels = PlayerPrefs.GetInt ("Locked");
		CheckLockedLevels ();
		CheckSound ();
	}
	void CheckLockedLevels(){
		// Example: with unlockedLevels 2 and 10 locks, this activates locks 3 through 9 and leaves
		// levels 0, 1 and 2 open. locks[0] is never activated here.
		for (int i = unlockedLevels; i < locks.Length - 1; i++) {
			locks [i + 1].SetActive (true);
		}
	}
	void Update(){
		for (int i = 0; i < btn.Length; i++) {
			// Only world x positions are compared, so vertical offsets do not affect which button
			// counts as nearest.
			distance [i] = Mathf.Abs (centre.transform.position.x - btn [i].transform.position.x);
		}
		float minDistance = Mathf.Min (distance);
		// If two buttons tie, the later index wins because the loop keeps overwriting
		// minButtonNum.
		for (int a = 0; a < btn.Length; a++) {
			if (minDistance == distance [a]) {
				minButtonNum = a;
			}
		}
		if (!dragging) {
			// The target is the anchored x that puts the nearest button on the centre; for
			// example, index 3 with spacing 300 gives -900.
			LerpToBtn (minButtonNum * -btnDistance);
		}
		// The ten blocks below are hardcoded for indices 0 to 9, so btn, locks and AllDots each
		// need at least ten entries. Each uses the full 3D world distance with a 150 unit
		// threshold. A button in range is raised, made clickable, has its lock raised and sets the
		// page dot and LevelNumber; every other button and lock is lowered and made
		// non-interactive. If no button is in range, LevelNumber keeps its last value; if several
		// are, the highest index wins.
		if (Vector3.Distance (btn [0].transform.position ,centre.gameObject.transform.position) < 150) {
			btn [0].GetComponent<Animator> ().SetBool ("Up" , true);
			btn [0].GetComponent<Animator> ().SetBool ("Down" , false);
			btn [0].interactable = true;
			locks [0].GetComponent<Animator> ().SetBool ("Up" , true);
			locks [0].GetComponent<Animator> ().SetBool ("Down" , false);
			Dot.sprite = AllDots [0];
			LevelNumber = 0;
		} else {
			btn [0].GetComponent<Animator> ().SetBool ("Up" , false);
			btn [0].GetComponent<Animator> ().SetBool ("Down" , true);
			btn [0].interactable = false;
			locks [0].GetComponent<Animator> ().SetBool ("Up" , false);
			locks [0].GetComponent<Animator> ().SetBool ("Down" , true);
		}
		if (Vector3.Distance (btn [1].transform.position ,centre.gameObject.transform.position) < 150) {
			btn [1].GetComponent<Animator> ().SetBool ("Up" , true);
			btn [1].GetComponent<Animator> ().SetBool ("Down" , false);
			btn [1].interactable = true;
			locks [1].GetComponent<Animator> ().SetBool ("Up" , true);
			locks [1].GetComponent<Animator> ().SetBool ("Down" , false);
			Dot.sprite = AllDots [1];
			LevelNumber = 1;
		} else {
			btn [1].interactable = false;
			btn [1].GetComponent<Animator> ().SetBool ("Up" , false);
			btn [1].GetComponent<Animator> ().SetBool ("Down" , true);
			locks [1].GetComponent<Animator> ().SetBool ("Up" , false);
			locks [1].GetComponent<Animator> ().SetBool ("Down" , true);
		}
		if (Vector3.Distance (btn [2].transform.position ,centre.gameObject.transform.position) < 150) {
			btn [2].interactable = true;
			btn [2].GetComponent<Animator> ().SetBool ("Up" , true);
			btn [2].GetComponent<Animator> ().SetBool ("Down" , false);
			locks [2].GetComponent<Animator> ().SetBool ("Up" , true);
			locks [2].GetComponent<Animator> ().SetBool ("Down" , false);
			Dot.sprite = AllDots [2];
			LevelNumber = 2;
		} else {
			btn [2].interactable = false;
			btn [2].GetComponent<Animator> ().SetBool ("Up" , false);
			btn [2].GetComponent<Animator> ().SetBool ("Down" , true);
			locks [2].GetComponent<Animator> ().SetBool ("Up" , false);
			locks [2].GetComponent<Animator> ().SetBool ("Down" , true);
		}
		if (Vector3.Distance (btn [3].transform.position , centre.gameObject.transform.position) < 150) {
			btn [3].interactable = true;
			btn [3].GetComponent<Animator> ().SetBool ("Up" ,true);
			btn [3].GetComponent<Animator> ().SetBool ("Down" ,false);
			locks [3].GetComponent<Animator> ().SetBool ("Up" ,true);
			locks [3].GetComponent<Animator> ().SetBool ("Down" ,false);
			Dot.sprite = AllDots [3];
			LevelNumber = 3;
		} else {
			btn [3].interactable = false;
			btn [3].GetComponent<Animator> ().SetBool ("Up" , false);
			btn [3].GetComponent<Animator> ().SetBool ("Down" , true);
			locks [3].GetComponent<Animator> ().SetBool ("Up" ,false);
			locks [3].GetComponent<Animator> ().SetBool ("Down" ,true);
		}
		if (Vector3.Distance (btn [4].transform.position ,centre.gameObject.transform.position) < 150) {
			btn [4].interactable = true;
			btn [4].GetComponent<Animator> ().SetBool ("Up" ,true);
			btn [4].GetComponent<Animator> ().SetBool ("Down" ,false);
			locks [4].GetComponent<Animator> ().SetBool ("Up" ,true);
			locks [4].GetComponent<Animator> ().SetBool ("Down" ,false);
			Dot.sprite = AllDots [4];
			LevelNumber = 4;
		} else {
			btn [4].interactable = false;
			btn [4].GetComponent<Animator> ().SetBool ("Up" ,false);
			btn [4].GetComponent<Animator> ().SetBool ("Down" ,true);
			locks [4].GetComponent<Animator> ().SetBool ("Up" ,false);
			locks [4].GetComponent<Animator> ().SetBool ("Down" ,true);
		}
		if (Vector3.Distance (btn [5].transform.position , centre.gameObject.transform.position) < 150) {
			btn [5].GetComponent<Animator> ().SetBool ("Up" ,true);
			btn [5].GetComponent<Animator> ().SetBool ("Down" ,false);
			btn [5].interactable = true;
			locks [5].GetComponent<Animator> ().SetBool ("Up" ,true);
			locks [5].GetComponent<Animator> ().SetBool ("Down" ,false);
			Dot.sprite = AllDots [5];
			LevelNumber = 5;
		} else {
			btn [5].interactable = false;
			btn [5].GetComponent<Animator> ().SetBool ("Up" , false);
			btn [5].GetComponent<Animator> ().SetBool ("Down" , true);
			locks [5].GetComponent<Animator> ().SetBool ("Up" , false);
			locks [5].GetComponent<Animator> ().SetBool ("Down" , true);
		}
		if (Vector3.Distance (btn [6].transform.position , centre.gameObject.transform.position) < 150) {
			btn [6].interactable = true;
			btn [6].GetComponent<Animator> ().SetBool ("Up" , true);
			btn [6].GetComponent<Animator> ().SetBool ("Down" , false);
			locks [6].GetComponent<Animator> ().SetBool ("Up" , true);
			locks [6].GetComponent<Animator> ().SetBool ("Down" , false);
			Dot.sprite = AllDots [6];
			LevelNumber = 6;
		} else {
			btn [6].interactable = false;
			btn [6].GetComponent<Animator> ().SetBool ("Up" , false);
			btn [6].GetComponent<Animator> ().SetBool ("Down" , true);
			locks [6].GetComponent<Animator> ().SetBool ("Up" , false);
			locks [6].GetComponent<Animator> ().SetBool ("Down" , true);
		}
		if (Vector3.Distance (btn [7].transform.position , centre.gameObject.transform.position) < 150) {
			btn [7].interactable = true;
			btn [7].GetComponent<Animator> ().SetBool ("Up" , true);
			btn [7].GetComponent<Animator> ().SetBool ("Down" , false);
			locks [7].GetComponent<Animator> ().SetBool ("Up" , true);
			locks [7].GetComponent<Animator> ().SetBool ("Down" , false);
			Dot.sprite = AllDots [7];
			LevelNumber = 7;
		} else {
			btn [7].interactable = false;
			btn [7].GetComponent<Animator> ().SetBool ("Up" , false);
			btn [7].GetComponent<Animator> ().SetBool ("Down" , true);
			locks [7].GetComponent<Animator> ().SetBool ("Up" , false);
			locks [7].GetComponent<Animator> ().SetBool ("Down" , true);
		}
		if (Vector3.Distance (btn [8].transform.position , centre.gameObject.transform.position) < 150) {
			btn [8].interactable = true;
			btn [8].GetComponent<Animator> ().SetBool ("Up" , true);
			btn [8].GetComponent<Animator> ().SetBool ("Down" , false);
			locks [8].GetComponent<Animator> ().SetBool ("Up" , true);
			locks [8].GetComponent<Animator> ().SetBool ("Down" , false);
			Dot.sprite = AllDots [8];
			LevelNumber = 8;
		} else {
			btn [8].interactable = false;
			btn [8].GetComponent<Animator> ().SetBool ("Up" , false);
			btn [8].GetComponent<Animator> ().SetBool ("Down" , true);
			locks [8].GetComponent<Animator> ().SetBool ("Up" , false);
			locks [8].GetComponent<Animator> ().SetBool ("Down" , true);
		}
		if (Vector3.Distance (btn [9].transform.position , centre.gameObject.transform.position) < 150) {
			btn [9].interactable = true;
			btn [9].GetComponent<Animator> ().SetBool ("Up" , true);
			btn [9].GetComponent<Animator> ().SetBool ("Down" , false);
			locks [9].GetComponent<Animator> ().SetBool ("Up" , true);
			locks [9].GetComponent<Animator> ().SetBool ("Down" , false);
			Dot.sprite = AllDots [9];
			LevelNumber = 9;
		} else {
			btn [9].interactable = false;
			btn [9].GetComponent<Animator> ().SetBool ("Up" , false);
			btn [9].GetComponent<Animator> ().SetBool ("Down" , true);
			locks [9].GetComponent<Animator> ().SetBool ("Up" , false);
			locks [9].GetComponent<Animator> ().SetBool ("Down" , true);
		}
	}
	void LerpToBtn (int position){
		// Each frame it moves deltaTime*5 of the remaining gap, about 8 percent at 60 fps, so the
		// panel slows as it nears the target instead of jumping.
		float newX = Mathf.Lerp (panel.anchoredPosition.x, position, Time.deltaTime * 5f);
		Vector2 newPosition = new Vector2 (newX, panel.anchoredPosition.y);
		panel.anchoredPosition = newPosition;
	
	}
	public void StartDrag(){
		dragging = true;
	}
	public void EndDrag(){
		dragging = false;
	}
	public void Next(){
		source.PlayOneShot (clickSound);	
		// Scene 3 loads with whatever LevelNumber Update last set. LoadScene completes at the end
		// of the frame, so the loading object activated next still gets shown before the switch.
		SceneManager.LoadScene(3);
		loading.SetActive (true);
	}
	public void Back(){
		source.PlayOneShot (clickSound);	
		SceneManager.LoadScene (1);
	}
	void CheckSound(){
		// A "Sound" value of 0, also the default when never saved, mutes every active AudioSource
		// found at this moment; 1 unmutes them, and any other value changes nothing. AudioSources
		// created later are not touched.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			sources = FindObjectsOfType<AudioSource> ();
			foreach (AudioSource s in sources) {
				s.mute = true;
			}
		} else if (PlayerPrefs.GetInt ("Sound") == 1) {
			sources = FindObjectsOfType<AudioSource> ();
			foreach (AudioSource s in sources) {
				s.mute = false;
			}
		}
	}
}
