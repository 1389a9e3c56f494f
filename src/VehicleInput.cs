/*
 * Turns on-screen UI presses into static input values (race, reverse, brake, steer) that other
 * scripts read without a reference. It also manages gear icons, the star rating, the control
 * layout and the switch between the follow camera and interior cameras. A race press drives
 * forward or reverse depending on the gear toggle. Stars are refreshed on a timer from
 * Parking.collideValue, and the layout comes from the "Controls" PlayerPrefs key. Camera switching
 * depends on ScrollerHandler.LevelNumber and CraneController.switchNumber.
 */
using UnityEngine;
using UnityEngine.UI;
public class VehicleInput : MonoBehaviour {
	/// <summary>
	/// race and reverse, like brake, are only ever set to 0 or 1 here.
	/// </summary>
	public static int race, reverse;
	public static int brake;
	/// <summary>
	/// Holds whatever value is passed to Steering, and 0 after SteeringUp.
	/// </summary>
	public static int steer;
	bool isForward;
	public GameObject gear,gear2;
	public Sprite upGear,downGear;
	public Sprite upGear2,downGear2;
	public GameObject[] backLight;
	public GameObject carDashboard;
	public GameObject innerCam,innerCam1;
	public GameObject innerCamCrane,innerCamCrane1;
	public GameObject followCam;
	/// <summary>
	/// 0 means the follow camera, 1 the interior view; reset to 0 in each Start.
	/// </summary>
	public static int camValue;
	public Text collisionValue;
	public GameObject steering1,steering2;
	public GameObject buttons,buttons1;
	public GameObject star1,star2,star3;
	public GameObject craneSideMirror;
	// Use this for initialization
	void Start () {
		CheckControls ();
		isForward = true;
		camValue = 0;
		// First check after 2 seconds, then every 1.5 seconds.
		InvokeRepeating ("CheckStars", 2, 1.5f);
	}

	// Update is called once per frame
	void Update () {

	}
	void CheckStars(){
		// Each higher collision count hides more stars, and 0 restores all three. Values above 3
		// leave the stars as they are.
		if (Parking.collideValue == 1) {
			star3.SetActive (false);
		} else if (Parking.collideValue == 2) {
			star3.SetActive (false);
			star2.SetActive (false);
		} else if (Parking.collideValue == 3) {
			star1.SetActive (false);
			star2.SetActive (false);
			star3.SetActive (false);
			
		} else if (Parking.collideValue == 0) {
			star1.SetActive (true);
			star2.SetActive (true);
			star3.SetActive (true);
		}
	}
	public void Brake(bool val){
		if (val == true) {
			foreach (GameObject i in backLight) {
			}
			brake = 1;
		} else {
			foreach (GameObject i in backLight) {
			}
			brake = 0;

		}
	}
	/// <summary>
	/// A press sets only race or reverse, chosen by the gear; a release clears both. The gear is
	/// read only at press time, so switching gear while held keeps the old direction until the next
	/// press.
	/// </summary>
	public void Race(bool i){
		if (i == true) {
			if (isForward == true) {
				race = 1;
			} else {				
				reverse = 1;
			}
		} else {			
			race = 0;
			reverse = 0;
		}
	}
	/// <summary>
	/// Toggles direction and swaps both gear icons; it does not change race or reverse itself.
	/// </summary>
	public void Gear(){
		if (isForward) {
			gear.GetComponent<Image> ().sprite = downGear;
			gear2.GetComponent<Image> ().sprite = downGear2;
			isForward = false;
		} else {
			gear.GetComponent<Image> ().sprite = upGear;
			gear2.GetComponent<Image> ().sprite = upGear2;
			isForward = true;
		}
	}
	public void CameraBtn(){
		// Entering interior view turns the follow camera off and every camera under the object
		// tagged "currentcar" on.
		if (camValue == 0) {
			camValue = 1;
			followCam.GetComponent<Camera>().enabled = false;
			if(GameObject.FindGameObjectWithTag ("currentcar")){
				Camera[] allCameras = GameObject.FindGameObjectWithTag ("currentcar").GetComponentsInChildren<Camera> ();
				foreach (Camera i in allCameras) {
					i.enabled = true;
				}
			}
			// On levels 3 and 6, the crane interior camera, its first child camera and the side
			// mirror are added.
			if (ScrollerHandler.LevelNumber == 3 || ScrollerHandler.LevelNumber == 6) {
				craneSideMirror.SetActive (true);
				innerCamCrane.GetComponent<Camera> ().enabled = true;
				innerCamCrane.transform.GetChild (0).GetComponent<Camera> ().enabled = true;
			}
			// On level 9, unless switchNumber is 1, the second crane camera pair is used and the
			// car cameras enabled above are switched back off. This only works because the block
			// runs after the car block.
			if (ScrollerHandler.LevelNumber == 9 && CraneController.switchNumber != 1) {
				craneSideMirror.SetActive (true);
				innerCamCrane1.GetComponent<Camera> ().enabled = true;
				innerCamCrane1.transform.GetChild (0).GetComponent<Camera> ().enabled = true;
				if(GameObject.FindGameObjectWithTag ("currentcar")){
					Camera[] allCameras = GameObject.FindGameObjectWithTag ("currentcar").GetComponentsInChildren<Camera> ();
					foreach (Camera i in allCameras) {
						i.enabled = false;
					}
				}
			}
			carDashboard.SetActive (true);
		} else if (camValue == 1) {
			// Leaving interior view undoes the above. On level 9 the crane cameras are turned off
			// regardless of switchNumber.
			camValue = 0;
			carDashboard.SetActive (false);
			craneSideMirror.SetActive (false);
			followCam.GetComponent<Camera>().enabled = true;
			if(GameObject.FindGameObjectWithTag ("currentcar")){
				Camera[] allCameras = GameObject.FindGameObjectWithTag ("currentcar").GetComponentsInChildren<Camera> ();
				foreach (Camera i in allCameras) {
					i.enabled = false;
				}
			}
			if (ScrollerHandler.LevelNumber == 3 || ScrollerHandler.LevelNumber == 6) {
				craneSideMirror.SetActive (false);
				innerCamCrane.GetComponent<Camera> ().enabled = false;
				innerCamCrane.transform.GetChild (0).GetComponent<Camera> ().enabled = false;
			}
			if (ScrollerHandler.LevelNumber == 9) {
				craneSideMirror.SetActive (false);
				innerCamCrane1.GetComponent<Camera> ().enabled = false;
				innerCamCrane1.transform.GetChild (0).GetComponent<Camera> ().enabled = false;
			}
		}
	}
	public void ChangeControl(int i){
		// The saved choice is applied immediately, and again in every Start.
		PlayerPrefs.SetInt ("Controls",i);
		CheckControls ();
	}
	public void Steering(int i){
		steer = i;
	}
	public void SteeringUp(){
		steer = 0;
	}
	void CheckControls(){
		// 0 shows only the steering controls, 1 hides both sets, and 2 shows only the buttons. A
		// missing key reads as 0, and other values leave the layout unchanged.
		if (PlayerPrefs.GetInt ("Controls") == 0) {
			steering1.SetActive (true);
			steering2 .SetActive (true);
			buttons.SetActive (false);
			buttons1.SetActive (false);
		} else if(PlayerPrefs.GetInt ("Controls") == 1) {
			steering1.SetActive (false);
			steering2 .SetActive (false);
			buttons.SetActive (false);
			buttons1.SetActive (false);
		} else if (PlayerPrefs.GetInt ("Controls") == 2) {
			steering1.SetActive (false);
			steering2 .SetActive (false);
			buttons.SetActive (true);
			buttons1.SetActive (true);
		}
	}
}
