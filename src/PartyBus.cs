/*
 * Component holding one GameObject reference, nowConnetBody, that other code sets and reads.
 */
using UnityEngine;

public class PartyBus : MonoBehaviour {
	public GameObject nowConnetBody;
}
