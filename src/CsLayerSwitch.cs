/*
 * Applies the layer set chosen in the inspector to the scene's CsLayersSet, found once in Awake,
 * whenever OnTriggerCall runs.
 */
using UnityEngine;

[RequireComponent(typeof(CsTriggerController))]
public class CsLayerSwitch : MonoBehaviour {

	public CsLayersSet.LayersSet layersON;

	CsLayersSet playerLayersSet;

	void Awake () {
		playerLayersSet = FindObjectOfType(typeof(CsLayersSet)) as CsLayersSet;
	}

	void OnTriggerCall () {
		playerLayersSet.SetLayersSet(layersON);
	}
}
