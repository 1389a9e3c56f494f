/*
 * Drives a crane: a slider picks its rotation through animator flags, a short upward raycast from
 * raycastObj shows the switch buttons when the crane sits over a parking spot or car with the
 * slider centred, and SwitchToCar hands control from the crane camera and UI to the car tagged
 * currentcar. The static switchNumber counts those hand-overs and is read by EnableObjects to
 * choose which parking spot to enable.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class CraneController : MonoBehaviour {

    public Animator anim;
    public GameObject[] handles;
    AnimatorStateInfo info;
    public GameObject craneUI, craneCam, followCam, vehicleUI;
    public Collider[] insideColliders;
    public Collider[] insideColliders2;
    /// <summary>
    /// Static, so it outlives scene loads; Start sets it back to zero for each crane.
    /// </summary>
    public static int switchNumber;
    public Slider craneSlider;
    public GameObject DashboardCar;

    bool isClockwise;
    public Transform raycastObj;
    RaycastHit hit;
    public GameObject switchButton, switchButton1,camBtn;
    // Use this for initialization
    void Start() {
        switchNumber = 0;
        info = anim.GetCurrentAnimatorStateInfo(0);
    }

    // Update is called once per frame
    void Update() {
        if (info.IsName("1")) { Debug.Log("state one"); }
        else if (info.IsName("2")) { Debug.Log("state 2");  }

        // Casts only one unit along raycastObj.up, so the buttons appear just when the crane is
        // almost touching the hit collider.
        if(Physics.Raycast(raycastObj.position,raycastObj.up,out hit,1f))
        {
            if((hit.collider.tag=="craneparking")||(hit.collider.tag=="craneinsidepark")|| (hit.collider.tag == "craneinsidepark") || (hit.collider.tag == "car"))
            {
                // Value 1 is the slider's stop position in Move, so the buttons show only while
                // the crane is not turning.
                if (craneSlider.value == 1)
                {
                    switchButton.SetActive(true);
                    switchButton1.SetActive(true);
                  
                    if (GameObject.FindGameObjectWithTag("currentcar"))
                    {
                        GameObject mcar = GameObject.FindGameObjectWithTag("currentcar");
                        mcar.transform.FindChild("Arrow1").gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Hidden only when the ray misses, so a hit on any other tag leaves the buttons as they
            // were.
            switchButton.SetActive(false);
            switchButton1.SetActive(false);
        }
    }

    public void Move()
    { 
        // The cast truncates, so 1.6 counts as 1 (stop); values outside 0 to 2 change nothing.
        int sliderValue = (int)craneSlider.value;
        if( sliderValue==0)
        {
            anim.SetBool("ClockWise", true);
            GetComponent<AudioSource>().enabled = true;
        }
        if(sliderValue==1)
        {
            Debug.Log("set animatoin downwards");
            anim.SetBool("ClockWise", false);
            anim.SetBool("AntiClockWise", false);
            GetComponent<AudioSource>().enabled = false;
        }
        if(sliderValue==2)
        {
            anim.SetBool("AntiClockWise", true);
            GetComponent<AudioSource>().enabled = true;
        }
    }
    void EnableButton(int a)
    {

        foreach(GameObject b in handles)
            b.SetActive(false);
        // Leaves only handles[a] active; a must be a valid index.
        handles[a].SetActive(true);
    }

    public void SwitchToCar()
    {
        camBtn.SetActive(true);
        // Incremented before EnableCarParking reads it, so the first hand-over enables ParkingZero
        // and the second ParkingOne.
        switchNumber++;
        followCam.SetActive(true);
        craneCam.SetActive(false);
        craneUI.SetActive(false);
        vehicleUI.SetActive(true);
       
        GameObject carObj=GameObject.FindGameObjectWithTag("currentcar");
        followCam.GetComponent<SmoothFollow>().SetTarget(carObj.transform);
        // Releases the car: physics, driver input and audio are switched on and it is unparented
        // from the crane so it moves on its own.
        carObj.GetComponent<Rigidbody>().isKinematic = false;
        carObj.GetComponent<VehicleStandardInput>().enabled = true;
        carObj.transform.parent = null;
        carObj.GetComponent<VehicleAudio>().enabled = true;
       
        FindObjectOfType<EnableObjects>().EnableCarParking();
        if(VehicleInput.camValue==1)
        {
            DashboardCar.SetActive(true);
        }
         FindObjectOfType<VehicleInput>().CameraBtn();
         FindObjectOfType<VehicleInput>().CameraBtn(); 
    }

    public void SwitchAgain()
    {
    }
    public void DisableColliders()
    {
        foreach(Collider col in insideColliders)
        {
            col.enabled = false;
        }
    }
    public void DisableColliders2()
    {
        foreach (Collider col in insideColliders2)
        {
            col.enabled = false;
        }
    }
}
