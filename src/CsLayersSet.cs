/*
 * Drives one camera's per-area rendering. Start enables the terrain, applies the starting layer
 * set through SetLayersSet and fills the per-layer cull distances; later SetLayersSet calls switch
 * area by swapping the culling mask, far clip plane and sun render mode. Update maps keys to
 * toggling SSAO, changing quality and quitting. Each change restarts the WaitAndStop timer, which
 * sets showGUI so OnGUI shows the status label for TimeToShowGUI seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class CsLayersSet : MonoBehaviour
{
    /// <summary>
    /// Each value selects, in SetLayersSet, one of the LayerMask fields below and a far clip
    /// distance.
    /// </summary>
    public enum LayersSet
    {
		OUTSIDE_CUSTLE              = 0,
		INSIDE_CUSTLE_FIRST_PART    = 1,
		INSIDE_CUSTLE_SECOND_PART   = 2, 
		CUSTLE_ROOF                 = 3,
		APARTMENTS                  = 4,
        AFTER_BRIGE                 = 5,
        TOWERS                      = 6
    }

    public LayerMask outsideCastleSet;
    public LayerMask insideCustleFirstPartSet;
    public LayerMask insideCustleSecondPartSet;
    public LayerMask custleRoofSet;
    public LayerMask apartmentsSet;
    public LayerMask afterBrigeSet;
    public LayerMask towersSet;
	
    // Camera's draw distance:
    [System.Serializable]
    public class LayersDistance
	{
        public string name;
        public int layer;
        public float distance;
    }
    /// <summary>
    /// Each entry sets the cull distance of one layer index, so layer must be 0 to 31 or Start
    /// throws; a later entry for the same layer overwrites an earlier one.
    /// </summary>
    public LayersDistance[] layersSettings;
	
	// Terrain which should be activated:
	public Terrain terrainToActivate;
	
	// Change this value to change initial set:
    public LayersSet currentSet = LayersSet.INSIDE_CUSTLE_FIRST_PART;

	// SSAO - scene depended:
    private SSAOEffect ssao;
    bool showGUI = true;

    // Time to show current ssao/quality info:
    public float TimeToShowGUI = 15f;

    // Sun - directional light:
    public Light sun;

    void Start () 
    {
        // turn on only current terrain set:
		terrainToActivate.enabled = true;
		
		SetLayersSet(currentSet);
		
		// set culling distance:
		float[] clD = new float[32];
		foreach(LayersDistance lD in layersSettings)
		{
			clD[lD.layer] = lD.distance;
		}
		GetComponent<Camera>().layerCullDistances = clD;

        ssao = this.gameObject.GetComponent<SSAOEffect>();
        StartCoroutine(WaitAndStop());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C)) // turn on and off SSAO
        {
            ssao.enabled = !ssao.enabled;
            // Stopping the older timer keeps the label up for a full TimeToShowGUI after the
            // latest key press, rather than letting an earlier timer hide it sooner.
            StopAllCoroutines();
            StartCoroutine(WaitAndStop());
        }
        if (Input.GetKeyDown(KeyCode.PageDown))  // minus graphics quality
        {
            QualitySettings.DecreaseLevel();
            StopAllCoroutines();
            StartCoroutine(WaitAndStop());
        }
        if (Input.GetKeyDown(KeyCode.PageUp))  // plus graphics quality
        {
            QualitySettings.IncreaseLevel();
            StopAllCoroutines();
            StartCoroutine(WaitAndStop());
        }

        if (Input.GetKeyDown(KeyCode.Escape)) // ecs - exit
        {
            Application.Quit();
        }
    }

    IEnumerator WaitAndStop()
    {
        showGUI = true;
        yield return new WaitForSeconds(TimeToShowGUI);
        showGUI = false;
    }

    void OnGUI()
    {
        if (!showGUI)
            return;

        GUI.Label(new Rect(10, 10, 500, 30), "Current Quality Level : " + QualitySettings.currentLevel + "   SSAO : " + ssao.enabled);
    }
	
    public void SetLayersSet (LayersSet layersSet) 
    {	
		// Stored so the field reflects the area set at runtime, not only the initial choice.
		currentSet = layersSet;
		
        switch (layersSet)
        {
			case LayersSet.APARTMENTS:
				GetComponent<Camera>().cullingMask = apartmentsSet;
				GetComponent<Camera>().farClipPlane = 200;
                // With exactly one pixel light the sun is forced to vertex lighting here;
                // otherwise its render mode stays as the previous set left it, since only the
                // other cases reset it to Auto.
                if (QualitySettings.pixelLightCount == 1)
                {
                    sun.renderMode = LightRenderMode.ForceVertex;
                }
				break;
			case LayersSet.AFTER_BRIGE:
				GetComponent<Camera>().cullingMask = afterBrigeSet;
				GetComponent<Camera>().farClipPlane = 2000;
                sun.renderMode = LightRenderMode.Auto;
                break;	
			case LayersSet.CUSTLE_ROOF:
				GetComponent<Camera>().cullingMask = custleRoofSet;
				GetComponent<Camera>().farClipPlane = 2000;
                sun.renderMode = LightRenderMode.Auto;
                break;			
			case LayersSet.INSIDE_CUSTLE_FIRST_PART:
				GetComponent<Camera>().cullingMask = insideCustleFirstPartSet;
				GetComponent<Camera>().farClipPlane = 500;
                sun.renderMode = LightRenderMode.Auto;
                break;
			case LayersSet.INSIDE_CUSTLE_SECOND_PART:
				GetComponent<Camera>().cullingMask = insideCustleSecondPartSet;
				GetComponent<Camera>().farClipPlane = 500;
                sun.renderMode = LightRenderMode.Auto;
                break;			
			case LayersSet.OUTSIDE_CUSTLE:
				GetComponent<Camera>().cullingMask = outsideCastleSet;
				GetComponent<Camera>().farClipPlane = 2000;
                sun.renderMode = LightRenderMode.Auto;
                break;	
			case LayersSet.TOWERS:
				GetComponent<Camera>().cullingMask = towersSet;
				GetComponent<Camera>().farClipPlane = 200;
                if (QualitySettings.pixelLightCount == 1)
                {
                    sun.renderMode = LightRenderMode.ForceVertex;
                }
				break;
		}
	}
}
