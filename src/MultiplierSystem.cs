/*
 * Keeps the score and multiplier, and drives the music and the active tube pool from them. Start
 * needs an object tagged GameController and an FMOD emitter on this object. It sets the pool to
 * tubes1 to match the starting multiplier of 1. Each physics step adds the multiplier to the
 * points, refreshes the UI, and sends hp + 0.5 to the HEALTH music parameter. Health calls
 * ChangeMultiplier with +1 or -1. A meter below the multiplier calls it with 0, which reapplies
 * the current level's settings.
 */
using UnityEngine;
using UnityEngine.UI; 

public class MultiplierSystem : MonoBehaviour 
{
	private GameController gc;

	public int multiplier = 1;
	public float multmeter = 1;
	public int points;
	public float lossSpeed;
	public GameObject pointsText;  
	public GameObject multText;  
	public GameObject multImage;  
	private Text pText;
	private Text mText;
	private Image mImage;

	//FMOD
	private FMOD.Studio.EventInstance jam; 
	private FMOD.Studio.ParameterInstance fpartab;
	private FMOD.Studio.ParameterInstance health;
	FMOD_StudioEventEmitter fmodEmitter;
	public float hp = 1;
	int lastMult;

	
	void Start ()
	{
		gc = GameObject.FindGameObjectWithTag ("GameController").GetComponent <GameController> ();
		pText = pointsText.GetComponent<Text> ();
		mText = multText.GetComponent<Text> ();
		mImage = multImage.GetComponent<Image> ();

		fmodEmitter = GetComponent<FMOD_StudioEventEmitter>();
		fmodEmitter.StartEvent ();
		gc.compatibleTubes = gc.tubes1;
	}
	void FixedUpdate ()
	{
		// multmeter is a float, so the division is not truncated: a meter of 1 at x2 gives a fill
		// of 1, and at x4 gives 0.5.
		mImage.fillAmount = multmeter / multiplier * 2;
		points = points + multiplier;
		fmodEmitter.getParameter ("HEALTH").setValue (hp+0.5f);
		// The meter is floored at 1 only after the fill is drawn, so a lower value can show for
		// one step.
		if (multmeter < 1) 
		{
			multmeter = 1;
		}
		pText.text = points.ToString ();
		mText.text = "X" + multiplier.ToString ();
		if (multmeter < multiplier) 
		{
			ChangeMultiplier(0);
		}
	}
	/// <summary>
	/// Levels 1 to 4 set the music parameters and tube pool; 3 and 4 share tubes3 and differ only
	/// in SPEED PART B. Values above 4 leave both unchanged, but gc.mult still gets the raw
	/// value.
	/// </summary>
	public void ChangeMultiplier(int mult)
	{
		// The multiplier never drops below 1: at x1 a laser's -1 gives max(1, 0) = 1.
		multiplier = System.Math.Max(1, multiplier + mult);
		if (multiplier == 1) 
		{
			fmodEmitter.getParameter ("fpartab").setValue (0);
			fmodEmitter.getParameter ("SPEED PART B").setValue (0);
			fmodEmitter.getParameter ("SPEED PART A").setValue (0);
			gc.compatibleTubes = gc.tubes1;
		} 
		else if (multiplier == 2) 
		{
			fmodEmitter.getParameter ("fpartab").setValue (0);
			fmodEmitter.getParameter ("SPEED PART B").setValue (0);
			fmodEmitter.getParameter ("SPEED PART A").setValue (1);
			gc.compatibleTubes = gc.tubes2;
		} 

		else if (multiplier == 3) 
		{
			fmodEmitter.getParameter ("fpartab").setValue (1);
			fmodEmitter.getParameter ("SPEED PART B").setValue (0);
			fmodEmitter.getParameter ("SPEED PART A").setValue (0);
			gc.compatibleTubes = gc.tubes3;
		} 

		else if (multiplier == 4) 
		{
			fmodEmitter.getParameter ("fpartab").setValue (1);
			fmodEmitter.getParameter ("SPEED PART B").setValue (1);
			fmodEmitter.getParameter ("SPEED PART A").setValue (0);
			gc.compatibleTubes = gc.tubes3;
		} 
		else
		{
			print("Multiplier above 4x");
		}
		gc.mult = multiplier;
	}
}
