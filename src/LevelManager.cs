/*
 * Sets up the gameplay scene for the level chosen on the selection screen. Start reads
 * ScrollerHandler.LevelNumber, activates that entry of Levels, and then LevelConditions branches
 * on the number. Each branch places the customer vehicles, turns on the driving or crane cameras
 * and controls, and thins out the parked cars. The helper methods share the same inspector
 * references, so each branch relies on CustomersCars, PlacedCars, the position arrays and
 * followCam being assigned. EnableCrane is public because Parking also calls it, through the
 * object named _LevelManager, when a vehicle stops on a crane switch zone.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.UI;
using EVP;

public class LevelManager : MonoBehaviour
{
    public GameObject SmartCrane;
    /// <summary>
    /// Scenery cars. ActivateSomeCars reads indices 6 to 10, so this array needs at least 11
    /// entries.
    /// </summary>
    public GameObject[] PlacedCars;
    public GameObject SmartCrane2;
 
    public GameObject[] CustomersCars;
    public GameObject[] CraneParkings;
    public GameObject CarUi;
    public Camera followCam;
    public GameObject craneCam, craneControls, craneDrive;
    public GameObject[] PositionsCrane;
    /// <summary>
    /// Spawn spots for vehicles and cranes. The branches read entries 0, 2, 4 and 5, so at least
    /// six are needed.
    /// </summary>
    public GameObject[] PositionsCar;
    public GameObject[] Levels;
	/// <summary>
	/// Copied in Start from the static ScrollerHandler.LevelNumber, which
	/// LevelSelectionScript.NextBtn sets before loading this scene.
	/// </summary>
	int levelNum;
	public GameObject arrow;
	public GameObject Ramp;
    public GameObject car1_detector , car2_detector;

    void Start()
    {


       levelNum = ScrollerHandler.LevelNumber;
		// Levels needs an entry for every reachable number, or this line throws before
		// LevelConditions runs. A number above 9 activates its level object but matches no branch
		// below.
		Levels[levelNum].SetActive (true);
		LevelConditions();
   
    }
    


	void Update()
    {
       


	}


	/// <summary>
	/// Each branch that calls both DisablePlacedCars and ActivateSomeCars calls DisablePlacedCars
	/// first, so the end state is entries 6 to 10 active and the rest hidden. Levels 1 and 7 skip
	/// the full disable and hide only one entry, and level 3 hides them all.
	/// </summary>
	private void LevelConditions(){
		// warm up using bus
		if(levelNum==0){
			followCam.enabled = true;
			CarUi.SetActive (true);
			DisablePlacedCars ();
			CustomersCars[0].SetActive (true);
            CustomersCars[0].transform.position = PositionsCar[0].transform.position;
            CustomersCars[0].transform.rotation = PositionsCar[0].transform.rotation;
            CustomersCars[0].GetComponent<Rigidbody>().isKinematic = false;
			arrow.SetActive (true);
		ActivateSomeCars ();

		}



		// first ramp task using bus 
		else if(levelNum==1){
            followCam.enabled = true;
			CarUi.SetActive (true);

			CustomersCars[0].SetActive (true);
            CustomersCars[0].GetComponent<Rigidbody>().isKinematic = false;
			PlacedCars [1].SetActive (false);

			arrow.SetActive (true);
		    ActivateSomeCars ();
		}


		// Using crane only
		else if(levelNum==2){
            craneCam.SetActive(true);
            craneControls.SetActive(true);
            CustomersCars[0].GetComponent<Rigidbody>().isKinematic = true;
			// Vehicle 0 is made kinematic and parented to PositionsCrane[0], so it rides with that
			// mount instead of being moved by physics. Levels 4, 6, 7 and 9 repeat the placing and
			// parenting.
			CustomersCars[0].transform.position = PositionsCrane[0].transform.position;
			CustomersCars[0].transform.rotation = PositionsCrane[0].transform.rotation;
			CustomersCars[0].transform.parent = PositionsCrane[0].transform;
			CustomersCars[0].SetActive (true);
			CustomersCars[0].transform.GetChild (0).gameObject.SetActive (true);
			arrow.SetActive (true);
			followCam.enabled = true;
			DisablePlacedCars ();
			ActivateSomeCars ();
            car1_detector.SetActive(true);
		}

		// bridge crane using
		else if(levelNum==3){
            DisablePlacedCars();
            craneDrive.SetActive(true);
			// Level 3 sets up no customer vehicle. It moves SmartCrane to PositionsCar[5], hides
			// Ramp and hands control to the crane through EnableCrane.
			SmartCrane.transform.position = PositionsCar[5].transform.position;
			followCam.enabled = true;
			Ramp.SetActive (false);
			EnableCrane ();
		}


		// ramp , crane , bus
		else if(levelNum==4){
			CustomersCars[0].SetActive (true);
			// ActivateThisVehicle tags vehicle 1 as currentcar, and vehicle 0 is untagged right
			// after, so only one vehicle carries the tag.
			ActivateThisVehicle (1);
			CustomersCars[0].tag = "Untagged";
			DisablePlacedCars ();
			CustomersCars[0].GetComponent<Rigidbody>().isKinematic = true;
			CustomersCars[0].transform.position = PositionsCrane[0].transform.position;
			CustomersCars[0].transform.rotation = PositionsCrane[0].transform.rotation;
			CustomersCars[0].transform.parent = PositionsCrane[0].transform;
			Light[] lights = CustomersCars[0].GetComponentsInChildren<Light>();
			foreach(Light l in lights){
				l.enabled = false;
			}
			CustomersCars[0].SetActive (true);
			CustomersCars[0].transform.GetChild (0).gameObject.SetActive (true);
			arrow.SetActive (true);
			ActivateSomeCars ();
		}
		//bus parking
		else if(levelNum==5){
			CustomersCars[1].transform.position =PositionsCar[2].transform.position;
			CustomersCars[1].transform.rotation =PositionsCar[2].transform.rotation;
			arrow.SetActive (true);
			ActivateThisVehicle (1);
			DisablePlacedCars ();
			ActivateSomeCars ();
		}
		//crane elevated parking using crane jaw
		else if(levelNum==6){
			DisablePlacedCars ();
			CustomersCars[0].GetComponent<Rigidbody>().isKinematic = true;
			CustomersCars[0].transform.position = PositionsCrane[0].transform.position;
			CustomersCars[0].transform.rotation = PositionsCrane[0].transform.rotation;
			CustomersCars[0].transform.parent = PositionsCrane[0].transform;
			CustomersCars[0].SetActive (true);
			CustomersCars[0].transform.GetChild (0).gameObject.SetActive (true);
			ActivateThisVehicle (1);
			ActivateSomeCars ();
		}

		else if(levelNum==7){
            craneControls.SetActive(true);
            craneCam.SetActive(true);
			// Level 7 loads both customer vehicles onto mounts 0 and 1. It hides only
			// PlacedCars[2] and keeps the crane camera and controls on.
			PlacedCars[2].SetActive (false);
			CustomersCars[0].SetActive (true);
			CustomersCars[0].transform.position = PositionsCrane[0].transform.position;
			CustomersCars[0].transform.rotation = PositionsCrane[0].transform.rotation;
			CustomersCars[0].transform.parent = PositionsCrane[0].transform;
			CustomersCars[1].SetActive (true);
            car1_detector.SetActive(true);
            CustomersCars[0].transform.GetChild (0).gameObject.SetActive (true);
			CustomersCars[1].transform.position = PositionsCrane[1].transform.position;
			CustomersCars[1].transform.rotation = PositionsCrane[1].transform.rotation;
			CustomersCars[1].transform.parent = PositionsCrane[1].transform;
			CustomersCars[1].transform.GetChild (0).gameObject.SetActive (true);
			arrow.SetActive (true);
			ActivateSomeCars ();
			followCam.enabled = true;
		}


		else if(levelNum==8){
			CustomersCars[1].transform.position =PositionsCar[2].transform.position;
			CustomersCars[1].transform.rotation =PositionsCar[2].transform.rotation;
			ActivateThisVehicle (1);
			DisablePlacedCars ();
			arrow.SetActive (true);
			ActivateSomeCars ();
		}

		else if(levelNum==9){
            DisablePlacedCars();
            craneDrive.SetActive(true);
            // Mirrors most of EnableCrane for SmartCrane2, also copying the rotation and using
            // DisableColliders2. An object named CraneController must exist, or Find returns null
            // and the call throws.
            SmartCrane2.transform.position = PositionsCar[4].transform.position;
            SmartCrane2.transform.rotation = PositionsCar[4].transform.rotation;
            followCam.enabled = true;
            SmartCrane2.SetActive(true);
            SmartCrane2.GetComponent<Rigidbody>().isKinematic = false;
            followCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().SetTarget(SmartCrane2.transform);
            GameObject.Find("CraneController").GetComponent<CraneController>().DisableColliders2();
            followCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().SetHeight(24.42f, 0.8f);
            CustomersCars[0].SetActive(true);
            CustomersCars[0].transform.position = PositionsCrane[0].transform.position;
            CustomersCars[0].transform.rotation = PositionsCrane[0].transform.rotation;
            CustomersCars[0].transform.parent = PositionsCrane[0].transform;
            CustomersCars[0].transform.GetChild(0).gameObject.SetActive(true);
            car1_detector.SetActive(true);

            Camera[] disablecam = CustomersCars[0].GetComponentsInChildren<Camera>();
            foreach (Camera j in disablecam)
            {

                Debug.Log("coming here ");
                j.enabled = false;
            }

            arrow.SetActive(true);
            ActivateSomeCars();
        }
	}




	/// <summary>
	/// Gives control to CustomersCars[i]: it activates the vehicle, lets physics move it, tags it
	/// currentcar and points the follow camera at it. The branches here pass only 1.
	/// </summary>
	private void ActivateThisVehicle(int i){

		CustomersCars[i].SetActive (true);
		CustomersCars[i].GetComponent<Rigidbody>().isKinematic = false;
		CustomersCars[i].tag = "currentcar";

		CarUi.SetActive (true);
		followCam.enabled = true;
		followCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().SetTarget (CustomersCars[i].transform);
	}


	private void DisablePlacedCars(){
		
		foreach(GameObject o in PlacedCars){
			o.SetActive (false);
		}
	}

	private void ActivateSomeCars(){
		PlacedCars [10].SetActive (true);
		PlacedCars [9].SetActive (true);
		PlacedCars [8].SetActive (true);
		PlacedCars [7].SetActive (true);
		PlacedCars [6].SetActive (true);
	}

    /// <summary>
    /// Shows the crane drive controls, hides the vehicle UI, releases SmartCrane's rigidbody and
    /// retargets followCam. The SetHeight values match those used for SmartCrane2 in level 9.
    /// </summary>
    public void EnableCrane()
    {
        craneDrive.SetActive(true);
        CarUi.SetActive(false);
        SmartCrane.GetComponent<Rigidbody>().isKinematic = false;
        followCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().SetTarget(SmartCrane.transform);

        GameObject.Find("CraneController").GetComponent<CraneController>().DisableColliders();
        followCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().SetHeight(24.42f, 0.8f);

    }
}
