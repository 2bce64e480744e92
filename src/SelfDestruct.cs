/*
 * When something leaves its trigger, lowers the shared part count once and destroys this piece,
 * making room for new tubes.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour 
{
	private GameController gc;
	
	void Start () 
	{
		gc = GameObject.FindGameObjectWithTag ("GameController").GetComponent <GameController> ();
	}
	void OnTriggerExit(Collider other) 
	{
		if (gc != null)
		{
			gc.partsInLevel--;
		}
		gc = null;
		Destroy(gameObject);
	}
}
