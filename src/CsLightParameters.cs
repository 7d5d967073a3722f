/*
 * Records the light's starting intensity as the fade target CsLightSwitch uses.
 */
using UnityEngine;

[RequireComponent(typeof(CsTriggerController))]
[RequireComponent(typeof(Light))]
public class CsLightParameters : MonoBehaviour 
{
    public float intensity;

	void Awake () 
	{
		intensity = GetComponent<Light>().intensity;
	}
}
