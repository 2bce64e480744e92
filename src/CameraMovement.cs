/*
 * Snaps this object onto the target's position every frame, with rotation reset.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour 
{
	public Transform target;	
	
	void Start () 
	{	
	}
	void Update()
	{
		transform.position = target.position;
		transform.rotation = Quaternion.identity;
	}
}
