/*
 * Spins a yellow target with torque. A Ball hit scores 10 points and flashes the target green for
 * half a second.
 */
using System.Collections;
using UnityEngine;

public class GA_ExampleTarget : MonoBehaviour
{
	private bool _hit;
	public float SpinSpeed = 0.5f;
	
	void Start()
	{
		GetComponent<Renderer>().material.color = Color.yellow;
	}
	
	void Update()
	{
		if (!_hit)
			GetComponent<Rigidbody>().AddTorque(Vector3.forward*SpinSpeed);
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name.Equals("Ball") && !_hit)
		{
			GA_ExampleHighScore.AddScore(10, name, collision.transform.position);
			StartCoroutine(FlashColor(0.5f));
		}
	}

	/// <summary>
	/// Setting _hit here stops both scoring and spinning until the flash ends, so repeated contacts
	/// within 0.5 s score only once.
	/// </summary>
	IEnumerator FlashColor(float duration)
	{
		_hit = true;
		GetComponent<Renderer>().material.color = Color.green;
		yield return new WaitForSeconds(duration);
		_hit = false;
		GetComponent<Renderer>().material.color = Color.yellow;
	}
}
