/*
 * Holds level state that other scripts read and write: the part count and limit, the three tube
 * pools, the active pool and the current multiplier. Every five seconds it spawns a multiplier
 * pickup 30 units ahead of the ship on z. Pressing R reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameController : MonoBehaviour 
{
	public int partsInLevel, maxParts;

	public GameObject[] tubes1;
	public GameObject[] tubes2;
	public GameObject[] tubes3;
	public GameObject[] compatibleTubes;
	public GameObject multiplier;
	public Transform spaceShip;
	public GameObject rText;
	public int mult = 1;

	private Text text;

	void Start()
	{
		text = rText.GetComponent<Text> ();
		text.text = string.Empty;
		StartCoroutine (SlowUpdate());
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.R)) 
		{
			text.text = string.Empty;
			Application.LoadLevel(Application.loadedLevel); 
			// Death handlers freeze time at 0, so the reload also puts the time scale back to
			// normal.
			Time.timeScale = 1;
		}
	}
	IEnumerator SlowUpdate()
	{
		yield return new WaitForSeconds(5);
		Instantiate(multiplier,new Vector3(spaceShip.position.x,spaceShip.position.y,spaceShip.position.z + 30), spaceShip.rotation);
		StartCoroutine(SlowUpdate());
	}
}
