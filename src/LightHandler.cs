/*
 * Silences a car parented under CarPosition at start, and lights its back lights only while it is
 * the current car and the brake input is 1.
 */
using UnityEngine;

public class LightHandler : MonoBehaviour {
    public GameObject backLights;
    // Use this for initialization
    void Start () {
       
        if(transform.parent.name=="CarPosition")
        {
            GetComponent<EVP.VehicleAudio>().enabled = false;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (gameObject.CompareTag("currentcar") && VehicleInput.brake == 1)
        {
            backLights.SetActive(true);
        }
        else
        {
            backLights.SetActive(false);
        }
	}
}
