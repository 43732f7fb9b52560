/*
 * Each frame, turns this object to face target; the second LookAt call sets the final rotation.
 */
using UnityEngine;

public class ExampleClass : MonoBehaviour
{
	public Transform target;

	void Update () {
		transform.LookAt(target);
		transform.LookAt(target, Vector3.left);
	}



}
