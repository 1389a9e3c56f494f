/*
 * Sits on a drivable vehicle, reacts to the zones it stops in and counts hard crashes.
 * OnTriggerStay checks the zone's tag, and once the vehicle is below speed 0.5 it hides the zone.
 * It then either freezes or hands off the vehicle and switches to the crane view through
 * SwitchCrane, or it completes the mission. Each branch ends with checkLights, which clears inputs
 * and back lights. OnCollisionEnter counts fast impacts in the shared static collideValue and
 * fails the mission at three.
 */
using EVP;
using UnityEngine;

public class Parking : MonoBehaviour
{
    public GameObject VehicleUI;
    public GameObject CraneUI;
    public GameObject CraneDriveUI;
    public GameObject CraneCam;
    public GameObject FollowCam;
    public GameObject DashBoard;
    public GameObject SecondVehicle;
    public GameObject SecondDetector;
    bool SecondTime;
    /// <summary>
    /// Static, so all Parking instances add to one count, and each instance's Start resets it to 0.
    /// </summary>
    public static int collideValue;
    bool once;
    public GameObject tipText;

    public GameObject NextArrows;

    public GameObject ramp;
    public GameObject camBtn;

    public GameObject craneMirrorImg;

    // Use this for initialization
    void Start()
    {
        collideValue = 0;
        if (PlayerPrefs.GetInt("Sound") == 0 && GetComponent<VehicleAudio>())
        {
            GetComponent<VehicleAudio>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider other)
    {

        if (other.CompareTag("parking"))
        {
            // Every branch waits for speed under 0.5, so the vehicle must nearly stop inside the
            // zone. Hiding the zone object afterwards stops this branch from running again on the
            // next physics step.
            if (GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
            {
                other.gameObject.SetActive(false);
                GetComponent<Rigidbody>().isKinematic = true;
                GetComponent<VehicleStandardInput>().enabled = false;
                SwitchCrane();
                FindObjectOfType<DialogueManager>().ShowInfo(0);
                checkLights();
            }
        }
        if (other.CompareTag("craneparking"))
        {
            if (GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
            {
                other.gameObject.SetActive(false);
                GetComponent<Rigidbody>().isKinematic = true;
                GetComponent<VehicleStandardInput>().enabled = false;
                transform.parent = other.transform.parent;
                GameObject.Find("_Manager").GetComponent<GameController>().MissionComplete();
                checkLights();
            }
        }
        if (other.CompareTag("craneinsidepark"))
        {

            if (GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
            {

                if (ScrollerHandler.LevelNumber == 5 || ScrollerHandler.LevelNumber == 8)
                {
                    // In levels 5 and 8, the zone's first child is detached before the zone is
                    // hidden, so deactivating the zone does not also deactivate that child.
                    other.transform.GetChild(0).parent = null;
                }

                if (ScrollerHandler.LevelNumber == 6)
                {
                    NextArrows.SetActive(true);
                }

                other.gameObject.SetActive(false);
                GetComponent<Rigidbody>().isKinematic = true;
                GetComponent<VehicleStandardInput>().enabled = false;
                GetComponent<VehicleController>().enabled = false;
                // The trigger's parent needs at least four children, because index 3 becomes the
                // vehicle's new parent. The currentcar tag then passes to SecondVehicle.
                transform.parent = other.transform.parent.GetChild(3);
                gameObject.tag = "Untagged";
                SecondVehicle.tag = "currentcar";
                SecondDetector.SetActive(true);
                SecondVehicle.SetActive(true);
                SecondTime = true;
                SwitchCrane();
                FindObjectOfType<DialogueManager>().ShowInfo(1);
                checkLights();
            }
        }
        if (other.CompareTag("craneswitch"))
        {
            if (GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
            {

                other.gameObject.SetActive(false);
                GetComponent<Rigidbody>().isKinematic = true;
                GameObject.Find("_LevelManager").GetComponent<LevelManager>().EnableCrane();
                CraneController.switchNumber++;
                FindObjectOfType<EnableObjects>().EnableCarParking();
                gameObject.tag = "Untagged";
                gameObject.GetComponentInChildren<Camera>().enabled = false;
                Camera[] disablecam = gameObject.GetComponentsInChildren<Camera>();
                foreach (Camera j in disablecam)
                {

                   
                    j.enabled = false;
                }
                FindObjectOfType<DialogueManager>().ShowInfo(2);
                checkLights();
            }
        }
        if (other.CompareTag("carswitch"))
        {
            if (GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
            {
                Camera[] disablecam = gameObject.GetComponentsInChildren<Camera>();
                foreach (Camera j in disablecam)
                {

                  
                    j.enabled = false;
                }

                other.gameObject.SetActive(false);
                gameObject.tag = "Untagged";
                SecondVehicle.tag = "currentcar";
                SecondVehicle.SetActive(true);
                SecondDetector.SetActive(true);
                SwitchCrane();
                // The ramp is hidden on every level except 7.
                if (ScrollerHandler.LevelNumber != 7)
                {
                    ramp.SetActive(false);
                }
                checkLights();
            }
        }
        if (other.CompareTag("craneswitchpark"))
        {
            if (GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
            {

                other.gameObject.SetActive(false);
                GetComponent<Rigidbody>().isKinematic = true;
                gameObject.GetComponentInChildren<Camera>().enabled = false;
                Debug.Log("come hereeeeeeee ");
                // The follow camera's height is set here, before SwitchCrane deactivates
                // FollowCam.
                FollowCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().SetHeight(6f, 2.34f);
                SwitchCrane();
                checkLights();
            }
        }
    }

    /// <summary>
    /// Hides the vehicle UI, camera button and follow camera, and shows the crane camera and UI.
    /// CraneDriveUI may be unassigned, which the null check allows.
    /// </summary>
    void SwitchCrane()
    {
        craneMirrorImg.SetActive(false);
        VehicleUI.SetActive(false);
        CraneCam.SetActive(true);
        FollowCam.SetActive(false);
        CraneUI.SetActive(true);
        camBtn.SetActive(false);
        if (CraneDriveUI)
        {
            CraneDriveUI.SetActive(false);
        }
        if (DashBoard.activeSelf)
        {
            DashBoard.SetActive(false);
        }
    }
    void OnCollisionEnter(Collision other)
    {

        // A hit counts only above speed 6, on a vehicle not named Crane, and at most once per 0.9
        // s until Delay clears once. Hits on objects tagged ignoreCollider start the cooldown
        // without adding to the count.
        if (GetComponent<Rigidbody>().velocity.magnitude > 6f && !once && name != "Crane")
        {
            once = true;
            Invoke("Delay", 0.9f);
           
            if (other.collider.tag != "ignoreCollider")
            {
                collideValue++;
            }

            if (collideValue == 1)
            {
                tipText.SetActive(true);
                Invoke("Delayed", 2.2f);
            }

        }

        // Checked on every collision, not only counted ones, so at 3 or more any further contact
        // calls MissionFail again. For example, three counted hits at least 0.9 s apart fail the
        // mission on the third.
        if (collideValue >= 3)
        {
            FindObjectOfType<GameController>().MissionFail();
        }
    }

    void Delayed()
    {
        tipText.SetActive(false);
    }

    void checkLights()
    {
        // Zeroes the shared VehicleInput brake, reverse and race values so none of them lingers
        // after the vehicle's controls are turned off.
        VehicleInput.brake = 0;
        VehicleInput.reverse = 0;
        VehicleInput.race = 0;

        if (GameObject.FindGameObjectWithTag("backlight"))
        {
            // FindGameObjectsWithTag returns only active objects, so back lights that are already
            // hidden are skipped.
            GameObject[] backlights = GameObject.FindGameObjectsWithTag("backlight");

            foreach (GameObject back in backlights)
            {
                back.SetActive(false);
            }
        }
        
    }
 void Delay() {
		once = false;
	}

}
