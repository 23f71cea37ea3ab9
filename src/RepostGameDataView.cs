using UnityEngine;

/// <summary>
/// Script that will be attached with View of RepostGameDataDialog Prefab
/// </summary>
public class RepostGameDataView : MonoBehaviour
{
}
