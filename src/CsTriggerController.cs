/*
 * Forwards any trigger entry as OnTriggerCall to this object's components.
 */
using UnityEngine;

public class CsTriggerController : MonoBehaviour 
{
	void OnTriggerEnter (Collider other) 
	{
		gameObject.SendMessage("OnTriggerCall");
	}
}
