using UnityEngine;

public class Spaceship : MonoBehaviour 
{
	public float rayLength = 10;
	
	/// <summary>
	/// Each physics step casts a ray of rayLength along -up, draws it in the scene view, and logs
	/// the name of any hit.
	/// </summary>
	void FixedUpdate () 
	{
		RaycastHit hit;
		Debug.DrawRay (transform.position, -transform.up * rayLength, Color.yellow);
		if (Physics.Raycast (transform.position, -transform.up, out hit, rayLength)) 
		{
			Debug.Log(hit.transform.name);
			if (hit.collider == null)
			{
				print("asdjuOIUSDHOSHDOISAHDOUISAHDOASHDUOSAHDOHD)O");
			}
		}
	}
}
