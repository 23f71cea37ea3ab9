/*
 * In the editor while not playing, this ties each sprite's z and NGUI draw depth to its height, so
 * sprites lower on screen draw above higher ones. At runtime the component switches itself off.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Controllers/Auto Depth")]
public class AutoDepthController : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        enabled = false;
    }

    void OnDrawGizmos()
    {
        if (!Application.isPlaying)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y / 100 - 0.1f);
            int y = (int)(-transform.localPosition.z * 10);
            gameObject.GetComponent<UISprite>().depth = y;
        }
    }
}
