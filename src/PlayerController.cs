/*
 * Each frame places the camera camDistance behind the player on world z. Horizontal input rolls
 * the player about z at rotateSpeed degrees per second. Each physics step moves the player forward
 * by speed.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour 
{
	public GameObject cam;
	public float rotateSpeed = 200;
	public float speed = 1;
	public float camDistance = 10;
	
	void Start()
	{
	}
	void Update () 
	{
		cam.transform.position = transform.position - new Vector3 (0, 0, camDistance);
		float z = transform.eulerAngles.z + Input.GetAxis("Horizontal") * rotateSpeed * Time.deltaTime;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,z);
	}
	void FixedUpdate()
	{
		transform.Translate(transform.forward * speed);
	}


}
