using UnityEngine;

/// <summary>
/// Empty MonoBehaviour. Its Start and Update do nothing.
/// </summary>
public class SrorageModel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
