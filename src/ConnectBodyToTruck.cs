/*
 * When ParkOK arrives with the parked object, moves body to the "Connect" child of that object's
 * root, joins it to the root's Rigidbody and registers it on the PartyBus.
 */
using UnityEngine;

public class ConnectBodyToTruck : MonoBehaviour {

	public GameObject body;
	void Start () {
	
	}
	void ParkOK(GameObject target)
	{
		Transform connect = target.transform.root.FindChild("Connect");
		body.transform.position = connect.position;
		
		body.GetComponent<CharacterJoint>().connectedBody = target.transform.root.GetComponent<Rigidbody>();
		target.transform.root.GetComponent<PartyBus>().nowConnetBody = body;
		// Physics is enabled only after the joint is connected.
		body.GetComponent<Rigidbody>().isKinematic = false;
	}

}
