/*
 * Pushes each rigidbody near this object outward once, one frame after it starts, scaling the
 * radius, force and upward lift by the sibling ParticleSystemMultiplier value; for example, a
 * multiplier of 2 gives a radius of 20.
 */
using UnityEngine;
using System.Collections;

public class ExplosionPhysicsForce : MonoBehaviour {
    public float explosionForce = 4.0f;
    IEnumerator Start () {
        // wait one frame because some explosions instantiate debris which should then
        // be pushed by physics force
        yield return null;

        float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;
        float r = 10 * multiplier;
        var cols = Physics.OverlapSphere (transform.position, r);
        var rigidbodies = new System.Collections.Generic.List<Rigidbody>();
        foreach (var col in cols)
        {
            // A body with several colliders appears several times in the overlap results, so it is
            // added once and gets a single impulse.
            if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
                rigidbodies.Add(col.attachedRigidbody);
        }
        foreach (var rb in rigidbodies)
        {
            rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1.0f * multiplier, ForceMode.Impulse);
        }
    }
}
