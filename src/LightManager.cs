using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightManager : MonoBehaviour
{

	public GameObject LeftLight;
	public GameObject RightLight;
    // Use this for initialization
    void Start()
    {
        
	}
    
    // Update is called once per frame
    void Update()
    {
     
    }


	/// <summary>
	/// StopAllCoroutines stops both indicators, so turning one side off also stops the other side's
	/// blinking and switches both lights off.
	/// </summary>
	public void LeftIndicator(bool start){
		if(start){
			StartCoroutine (LeftIndication ());
		}else{
			StopAllCoroutines ();
			LeftLight.SetActive (false);
			RightLight.SetActive (false);
		}
	}


	/// <summary>
	/// Blinks with a period of one second, 0.5 s on and 0.5 s off. It restarts itself, so it runs
	/// until stopped.
	/// </summary>
	IEnumerator LeftIndication(){
		LeftLight.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		LeftLight.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (LeftIndication ());
	}
		
	

	public void RightIndicator(bool start){
		if(start){
			StartCoroutine (RightIndication ());
		}else{
			StopAllCoroutines ();
			RightLight.SetActive (false);
			LeftLight.SetActive (false);
		}
	}


	IEnumerator RightIndication(){
		RightLight.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		RightLight.SetActive (false);
		yield return new WaitForSeconds (0.5f);

		StartCoroutine (RightIndication ());
	}
}
