/*
 * Destroys its own game object on Awake unless Delete is false.
 */
using System;
using UnityEngine;

public class DeleteOnAwake : MonoBehaviour 
{
	public bool Delete=true;

	void Awake()
	{
		if (Delete) 
		{
			UnityEngine.Object.Destroy (gameObject);
		}
	}
}
