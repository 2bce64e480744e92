/*
 * Tracks damage as a value that rises on hits and drains back toward 0 over time. Past 1, the
 * player is destroyed, time freezes and the restart prompt appears. Each frame it passes the value
 * to MultiplierSystem.hp and shows it in the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour 
{
	public GameObject cam;
	private MultiplierSystem multSys;
	public float regenSpeed = 1;
	public float health;
	public bool isMainCol;
	public GameObject hpText;
	private Text text;

	public GameObject rText;
	private Text reText;

	void Start()
	{
		reText =rText.GetComponent<Text> ();
		multSys = cam.GetComponent<MultiplierSystem>();
		text = hpText.GetComponent<Text>();
	}
	void Update ()
	{
		// The value drains at regenSpeed per second and is clamped at 0.
		health -= regenSpeed * Time.deltaTime;
		if (health < 0) 
		{
			health = 0;
		}
		if (health > 1)
		{
			Destroy(GameObject.FindGameObjectWithTag ("Player"));
			Time.timeScale = 0;
			reText.text = "Press 'R' to restart";
		}
		multSys.hp = health;
		text.text = "Health " + health;
	}
	void OnCollisionEnter(Collision col)
	{
		if (col.transform.CompareTag ("Obstacle")) 
		{
			// The main collider dies on any obstacle contact, whatever the current value.
			if (isMainCol) 
			{
				Destroy(GameObject.FindGameObjectWithTag ("Player"));
				Time.timeScale = 0;
				reText.text = "Press 'R' to restart";
			} 
			else 
			{
				// With regenSpeed 1, a hit from 0 gives 0.6, and a second hit within 0.2 seconds
				// gives more than 1 and kills.
				health = health + 0.6f;
				if (health > 1) 
				{
					Destroy(GameObject.FindGameObjectWithTag ("Player"));
					Time.timeScale = 0;
					reText.text = "Press 'R' to restart";
				}
			}
		}

		if (col.transform.CompareTag ("Multiplier")) 
		{
			multSys.ChangeMultiplier(1);
			// The pickup is destroyed so it cannot raise the multiplier again.
			Destroy(col.gameObject);
		}

		if (col.transform.CompareTag ("Laser")) 
		{
			// Laser damage is not checked here, so a total over 1 is caught by Update.
			multSys.ChangeMultiplier(-1);
			health = health + 0.5f;
		}
	}
}
