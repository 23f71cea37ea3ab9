/*
 * Gives the attached Rigidbody a random spin on start: each axis gets a magnitude between the
 * minimum and maximum and a coin-flip sign. Pause and Resume stop and restore that same velocity.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RandomSpin : MonoBehaviour
{
    [HideInInspector]public float minAngularVelocity;
    [HideInInspector]public float maxAngularVelocity;

    private Vector3 randomAngularVelocity;

    void Start()
    {
        float minAngVel = minAngularVelocity;
        // A negative minimum is raised to 0, so the spin direction on each axis comes only from
        // the sign flips below.
        if (minAngVel < 0)
        {
            minAngVel = 0;
        }

        randomAngularVelocity.x = Random.Range(minAngVel, maxAngularVelocity);
        randomAngularVelocity.y = Random.Range(minAngVel, maxAngularVelocity);
        randomAngularVelocity.z = Random.Range(minAngVel, maxAngularVelocity);

        if (Random.value < 0.5f)
        {
            randomAngularVelocity.x *= -1;
        }
        if (Random.value < 0.5f)
        {
            randomAngularVelocity.y *= -1;
        }

        if (Random.value < 0.5f)
        {
            randomAngularVelocity.z *= -1;
        }

        GetComponent<Rigidbody>().angularVelocity = randomAngularVelocity;
    }

    public void Pause()
    {
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    public void Resume()
    {
        GetComponent<Rigidbody>().angularVelocity = randomAngularVelocity;
    }
}
