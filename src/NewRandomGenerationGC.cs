/*
 * Each frame picks one of three difficulty buckets by its running share of all picks. It takes
 * bucket 1 while that share is under maxDif1 percent, then bucket 2 under maxDif2, otherwise 3,
 * and counts the pick.
 */
using UnityEngine;

public class NewRandomGenerationGC : MonoBehaviour 
{
	public GameObject curTube;
	public int maxDif1, maxDif2, maxDif3, allDif;
	public float dif1, dif2, dif3;
	public float d1,d2,d3;

	void Start () 
	{
	}
	void Update() 
	{
		Generate();
	}
	void Generate()
	{
		d1 = dif1/allDif*100;
		d2 = dif2/allDif*100;
		d3 = dif3/allDif*100;
		if(d1 < maxDif1)
		{
			print("1");
			dif1 = dif1 + 1;
		}
		else if(d2 < maxDif2)
		{
			print("2");
			dif2 = dif2 + 1;
		}
		else
		{
			print("3");
			dif3 = dif3 + 1;
		}
		allDif = allDif + 1;
	}
}
