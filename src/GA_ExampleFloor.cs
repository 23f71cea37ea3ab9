/*
 * Turns red. An object named Ball that hits it triggers game over at its position and is
 * destroyed.
 */
using UnityEngine;

public class GA_ExampleFloor : MonoBehaviour
{
    void Start()
    {
		GetComponent<Renderer>().material.color = Color.red;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name.Equals("Ball"))
		{
			GA_ExampleHighScore.GameOver(collision.transform.position);
			Destroy(collision.gameObject);
		}
	}

}
