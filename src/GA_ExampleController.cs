/*
 * Moves the player sideways from the Horizontal input axis. Each frame it applies the x velocity
 * change needed to reach axis times Speed, clamped to MaxVelocityChange.
 */
using UnityEngine;

public class GA_ExampleController : MonoBehaviour
{
	public float Speed = 1f;
	public float MaxVelocityChange = 10f;

	void Update()
	{
		Vector3 target = new Vector3(Input.GetAxis("Horizontal"), 0f, 0f);
		target *= Speed;
			
		var velocity = GetComponent<Rigidbody>().velocity;
		var velocityChange = target - velocity;
		velocityChange.x = Mathf.Clamp(velocityChange.x, -MaxVelocityChange, MaxVelocityChange);
		velocityChange.y = 0;
		velocityChange.z = 0;

		GetComponent<Rigidbody>().AddForce( velocityChange, ForceMode.VelocityChange );
	}

}
