/*
 * Activates the listed objects at start, and on request enables the parking spot matching how many
 * times control has passed from crane to car.
 */
using UnityEngine;

public class EnableObjects : MonoBehaviour 
{
    public GameObject[] Objs;
    public GameObject ParkingOne,ParkingZero;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < Objs.Length; i++)
        { 
            Objs[i].SetActive(true);
        }

	}
	
	// Update is called once per frame
	void Update () {
       
	}

    public void EnableCarParking()
    {
        // Any count other than 1 or 2 enables nothing; ParkingZero may be left unassigned.
        if(CraneController.switchNumber==1)
        {
            Debug.Log("coming hereeeeeeeeeeeeeeeee ");
            if (ParkingZero)
            {
                ParkingZero.SetActive(true);
            }
        }
        if (CraneController.switchNumber == 2)
        {
            Debug.Log("coming hhhhhhhhhhh ");
            ParkingOne.SetActive(true);
        }
    }
}
