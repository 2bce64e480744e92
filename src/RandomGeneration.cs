/*
 * Sits on each tube piece and spawns its successor. Start finds the END child, clamps the shared
 * multiplier to 1–4, and rolls a weighted choice of tube pool for that level. Once the level has
 * fewer parts than maxParts, one random tube from that pool appears at END with a random roll, and
 * this component removes itself.
 */
using UnityEngine;

public class RandomGeneration : MonoBehaviour 
{
	public GameObject[] compatibleTubes;
	public Transform end;
	private GameController gc;
	private int r;

	void Start () 
	{
		// The roll is r * 20 degrees, a multiple of 20 from 0 to 380.
		r = Random.Range(0,20);

		foreach (Transform child in gameObject.transform)
		{
			if (child.name == "END") 
			{
				end = child;
			}
		}

		gc = GameObject.FindGameObjectWithTag ("GameController").GetComponent <GameController> ();
		// The clamp is written back into the shared gc.mult, so the stored value is changed too.
		if (gc.mult > 4) 
		{
			gc.mult = 4;
		}
		else if(gc.mult < 1)
		{
			gc.mult = 1;
		}
		switch (gc.mult) 
		{
			case 1: 
			// The integer range excludes 100. At x1 that gives tubes3 9% (91–99), tubes2 25%
			// (0–24) and tubes1 66%.
			int r1 = Random.Range(0,100);
			if (r1 > 90) 
			{
				compatibleTubes = gc.tubes3;
			}
			else if(r1 < 25)
			{
				compatibleTubes = gc.tubes2;
			}
			else	
			{
				compatibleTubes = gc.tubes1;
			}
			break;
			
			case 2: 
			// At x2: tubes1 44%, tubes2 45%, and tubes3 11% for rolls 45–55.
			int r2 = Random.Range(0,100);
			if (r2 > 55) 
			{
				compatibleTubes = gc.tubes1;
			}
			else if(r2 < 45)
			{
				compatibleTubes = gc.tubes2;
			}
			else	
			{
				compatibleTubes = gc.tubes3;
			}
			break;

			case 3: 
			// At x3: tubes3 19%, tubes1 20%, tubes2 61%.
			int r3 = Random.Range(0,100);
			if (r3 > 80) 
			{
				compatibleTubes = gc.tubes3;
			}
			else if(r3 < 20)
			{
				compatibleTubes = gc.tubes1;
			}
			else	
			{
				compatibleTubes = gc.tubes2;
			}
			break;

			case 4: 
			// At x4: tubes1 9%, tubes3 25%, tubes2 66%.
			int r4 = Random.Range(0,100);
			if (r4 > 90) 
			{
				compatibleTubes = gc.tubes1;
			}
			else if(r4 < 25)
			{
				compatibleTubes = gc.tubes3;
			}
			else	
			{
				compatibleTubes = gc.tubes2;
			}
			break;

			default: break;
		}
	}
	void Update () 
	{
		if (gc.partsInLevel < gc.maxParts)
		{
			GenerateLevel();
			// Only this script is removed, not the piece, so each piece spawns one successor.
			Destroy (this);
		}
	}
	void GenerateLevel()
	{
		GameObject go = Instantiate(compatibleTubes[Random.Range(0, compatibleTubes.Length)], end.position, Quaternion.identity) as GameObject;
		go.transform.eulerAngles = new Vector3 (0,0,r * 20);
		gc.partsInLevel++;
	}
}
