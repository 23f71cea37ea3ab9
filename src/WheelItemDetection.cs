/*
 * Casts a ray along this object's forward axis and returns the GameObject of the nearest collider
 * hit, or null when the ray hits nothing.
 */
using UnityEngine;

public class WheelItemDetection : MonoBehaviour
{
    public GameObject GetSelectedItem()
    {
        GameObject objectHit = null;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit))
        {
            objectHit = hit.collider.gameObject;
            Debug.Log("aya" + objectHit.name);
        }

        return objectHit;
    }
}
