// Stand-in for the SSAO image effect of Unity's standard assets: a component that is only switched on and off.
using UnityEngine;

/// <summary>
/// Renders nothing, unlike the real image effect.
/// </summary>
public class SSAOEffect : MonoBehaviour { }
