/*
 * Launches the ball downward with a slight random drift, then rescales its velocity every frame to
 * keep its speed at Speed.
 */
using UnityEngine;

public class GA_ExampleBall : MonoBehaviour
{
	public float Speed = 1f;

	void Start()
	{
		GetComponent<Rigidbody>().velocity = new Vector3(Random.value * 0.2f - 0.1f, -1f, 0f) * Speed;
	}

	void Update()
	{
		GetComponent<Rigidbody>().AddForce(Vector3.down * 0.0001f);
		GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * Speed;
	}

}
