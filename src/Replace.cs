/*
 * On Awake, spawns replaceObj at this object's position and rotation under the same parent, then
 * destroys itself.
 */
using UnityEngine;

public class Replace : MonoBehaviour {
	public GameObject replaceObj;
	void Awake () {
        Debug.Log("xdcfds");
        GameObject obj = GameObject.Instantiate(replaceObj, transform.position, transform.rotation);

		obj.transform.parent = transform.parent;
		Destroy(gameObject);
	}
}
