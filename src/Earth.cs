/*
 * Spins the clouds about their Y axis at speed degrees per second.
 */
using UnityEngine;

public class Earth : MonoBehaviour {
	public float speed;
	public GameObject clouds;
	
	void Update () {
		clouds.transform.Rotate(0, speed * Time.deltaTime, 0);
	}
}
