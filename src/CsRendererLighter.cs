/*
 * Cheapens rendering for this camera only: OnPreRender saves the global quality values and lowers
 * the flagged ones, and OnPostRender restores all three, so cameras rendering afterward see the
 * original settings.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CsRendererLighter : MonoBehaviour 
{	
    public bool pixelLight = true;
    public bool shadowCasc = true;
    public bool shadowDist = true;

    private int pixelLightCount;
    private int shadowCascades;
    private float shadowDistance;

	void OnPreRender () 
	{
        pixelLightCount = QualitySettings.pixelLightCount;
        if (pixelLight)
        {
            QualitySettings.pixelLightCount = 0;
        }
        shadowCascades = QualitySettings.shadowCascades;
        if (shadowCasc)
        {
            QualitySettings.shadowCascades = 1;
        }
        shadowDistance = QualitySettings.shadowDistance;
        if (shadowDist)
        {
            QualitySettings.shadowDistance = 0;
        }
	}
	/// <summary>
	/// Restores all three without checking flags; unflagged values were saved unchanged, so writing
	/// them back changes nothing.
	/// </summary>
	void OnPostRender () 
	{
        QualitySettings.pixelLightCount = pixelLightCount;
        QualitySettings.shadowCascades = shadowCascades;
        QualitySettings.shadowDistance = shadowDistance;
    }
}
