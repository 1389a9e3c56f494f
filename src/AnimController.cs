/*
 * Plays a timed intro: four dot and button pairs appear one by one, then the animator and text
 * switch on. The scene at build index 1 loads 5.5 seconds after start.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections;

public class AnimController : MonoBehaviour {
	public Animator anim;
	public GameObject txt;
	public GameObject[] dots;
	public GameObject[] buttons;
	// Use this for initialization
	void Start () {
		// This timer runs independently of the coroutine; the reveal ends at 3.9 seconds, before
		// the scene load fires.
		Invoke ("ActiveNext" , 5.5f);
		StartCoroutine (EnableObj ());
	}

	// Update is called once per frame
	void Update () {

	}
	void ActiveNext(){
		SceneManager.LoadScene (1);
	}
	/// <summary>
	/// Reveals pairs at 1.5, 2.3, 3.1 and 3.9 seconds, so dots and buttons each need at least four
	/// entries.
	/// </summary>
	IEnumerator EnableObj(){
		yield return new WaitForSeconds (1.5f);
		dots[0].SetActive (true);
		buttons[0].SetActive (true);
		yield return new WaitForSeconds (.8f);
		dots[1].SetActive (true);
		buttons[1].SetActive (true);
		yield return new WaitForSeconds (.8f);
		dots[2].SetActive (true);
		buttons[2].SetActive (true);
		yield return new WaitForSeconds (.8f);
		dots[3].SetActive (true);
		buttons[3].SetActive (true);
		anim.enabled = true;
		txt.SetActive (true);
	}
}
