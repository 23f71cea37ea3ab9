/*
 * Moves the object along a direction picked once at Start, at speed units per second, optionally
 * adding gravity each frame.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	private Vector3 dir;
	public float speed = 30f;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	public bool gravity = false;

	void Start()
	{
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
		// Axis components of zero remove that part of the direction, so the default forward axis
		// keeps only a positive z.
		dir.Scale(axis);
		dir += baseDir;
	}

	void Update()
	{
		transform.Translate(dir * speed * Time.deltaTime);

		if(gravity)
		{
			transform.Translate(Physics.gravity * Time.deltaTime);
		}
	}
}
