/*
 * Finds every object tagged cube, untags those lying behind this object, then gathers the
 * remaining cube objects into target sorted nearest first.
 */
using System.Linq;
using UnityEngine;
using System.Collections;

public class CheckDistance : MonoBehaviour {

  public  GameObject[] target;
    public ArrayList target1;
    // Use this for initialization
    void Start () {
        target = GameObject.FindGameObjectsWithTag("cube");
        Vector3 fwd = transform.TransformDirection(Vector3.forward);

        for (int i = 0; i < target.Length; i++ )
        
        {
           Vector3 heading=target[i].transform.position-transform.position;
            // A negative dot product means the cube lies behind the forward direction, e.g. fwd
            // (0,0,1) and heading (0,0,-4) give -4.
            if(Vector3.Dot(fwd,heading)<0)
            {
                target[i].tag="Untagged" ;
            }
        }
        target = GameObject.FindGameObjectsWithTag("cube");
        target = target.OrderBy(x => Vector3.Distance(transform.position, x.transform.position)).ToArray();

    }
	// Update is called once per frame
	void Update () {
	}
}
