// Stand-in for Unity Standard Assets' ParticleSystemMultiplier: holds the multiplier the game reads.
using UnityEngine;

public class ParticleSystemMultiplier : MonoBehaviour
{
	public float multiplier = 1;
}
