/*
 * Rotates a fuel-gauge pointer by the passenger plane's oil, through a linear map that Loader
 * builds once and Update applies each frame.
 */
using UnityEngine;

public class UIOil : MonoBehaviour {

	public Transform oilPointer;
	public float originAnglez = 540f;
	public float maxAnglez = 205f;
	
	private float maxOil;
	
	private float k;
	private float b;
	
	private float oil;
	private float currentAnglez;
	
	
	public void Loader()
	{
		maxOil = PlaneData.GetPassengerMaxOil( 
			GameData.currentPassengerPlane, 
			GameData.readPassengerPlaneLevelId( GameData.currentPassengerPlane ) );
		
		b = originAnglez;
		// Zero oil maps to originAnglez and maxOil maps to maxAnglez; with the defaults and a
		// maxOil of 100, k is -3.35, so 50 oil gives 540 - 167.5 = 372.5 degrees.
		k = ( maxAnglez - originAnglez ) / maxOil;
		
		oilPointer.transform.localEulerAngles = new Vector3( 0, 0, maxAnglez );
	}
	void Update () {
		
		if( PassengerPlane.instance != null ){
			oil = PassengerPlane.instance.oil;
			currentAnglez = k * oil + b;
			oilPointer.transform.localEulerAngles = new Vector3( 0, 0, currentAnglez );
		}
	}
	
	public void Reset()
	{
		oilPointer.transform.localEulerAngles = new Vector3( 0, 0, maxAnglez );
	}
}
