/*
 * On start, turns to face the world origin and sets the target material's render queue to 3500.
 */
using UnityEngine;

public class CoordinateHighlighter : MonoBehaviour {

	public GameObject target;
	public Coordinate coordinate;

	private int renderQueue = 3500;

	void Start () {
		transform.LookAt(Vector3.zero);

		if(target){
			target.renderer.material.renderQueue = renderQueue;
		}
	}
}
