using UnityEngine;

/// <summary>
/// Parent of parts drawn in their own sorting layer; nothing is drawn here, so it only holds them.
/// </summary>
public class UISortingLayerSetup : MonoBehaviour
{
}
