/*
 * Places 3D models of the selected passenger or battle plane in the plane show scene and destroys
 * them again on hide. Each model is loaded from Resources by its 1-based id. Every shown plane is
 * made of two instances: one at the configured position and angle, and a second turned 180 degrees
 * on z at ground height. The Show methods replace the stored references without destroying earlier
 * copies, so the matching Hide must run before another plane is shown.
 */
using UnityEngine;

public class UIPlaneManager : MonoBehaviour
{
	//the current showing plane
	private GameObject currentPassengerPlane;
	private GameObject currentPassengerPlane_down; //the plane on the ground
	private GameObject wantedPassengerPlane;
	private GameObject wantedPassengerPlane_down;
	
	private GameObject currentBattlePlane;
	private GameObject currentBattlePlane_down;
	private GameObject wantedBattlePlane;
	private GameObject wantedBattlePlane_down;
	
	public Vector3 passengerPlanePos;
	public Vector3 passengerPlaneAngle;
	public Vector3 battlePlanePos;
	public Vector3 battlePlaneAngle;
	
	public Color planeColorOnMorning;
	
	public int showingPassengerPlane;
	public int showingBattlePlane;
	
	public void HideBattlePlane()
	{
		// Only the upper copy is checked, because ShowBattlePlane creates both copies together and
		// this method destroys both together.
		if (currentBattlePlane != null) {
			destroyOj(currentBattlePlane);
			destroyOj(currentBattlePlane_down);
		}
	}
	
	public void HidePassengerPlane()
	{
		if (currentPassengerPlane != null) {
			destroyOj(currentPassengerPlane);
			destroyOj(currentPassengerPlane_down);
		}
	}

	public void ShowPassengerPlane(int planeId)
	{
		showingPassengerPlane = planeId;
		string path = "PlaneForPlaneShow/" + AirportAndPlaneData.PassengerplaneName[planeId - 1];
		currentPassengerPlane = (GameObject)GameObject.Instantiate(Resources.Load(path));
		currentPassengerPlane.transform.position = passengerPlanePos;
		currentPassengerPlane.transform.eulerAngles = passengerPlaneAngle;
		currentPassengerPlane.transform.localScale = Vector3.one;
		
		currentPassengerPlane_down = (GameObject)GameObject.Instantiate(Resources.Load(path));
		currentPassengerPlane_down.transform.position = new Vector3(passengerPlanePos.x, 0, passengerPlanePos.z);
		currentPassengerPlane_down.transform.eulerAngles = new Vector3(0, 90, 180);
		currentPassengerPlane_down.transform.localScale = Vector3.one;
		
		// sharedMaterial changes the material asset itself, so every object using that material
		// takes the morning colour, not just this copy.
		Transform body = currentPassengerPlane.transform.FindChild("body");
		if (body != null) {
			body.renderer.sharedMaterial.color = planeColorOnMorning;
		}
	}
	
	public void ShowBattlePlane(int planeId)
	{
		showingBattlePlane = planeId;
		string path = "PlaneForPlaneShow/" + AirportAndPlaneData.BattlePlaneName[planeId - 1];
		currentBattlePlane = (GameObject)GameObject.Instantiate(Resources.Load(path));
		currentBattlePlane.transform.position = battlePlanePos;
		currentBattlePlane.transform.eulerAngles = battlePlaneAngle;
		// Battle planes, including their ground copies, are drawn at twice the passenger scale.
		currentBattlePlane.transform.localScale = Vector3.one * 2;
		
		currentBattlePlane_down = (GameObject)GameObject.Instantiate(Resources.Load(path));
		currentBattlePlane_down.transform.position = new Vector3(battlePlanePos.x, 0, battlePlanePos.z);
		currentBattlePlane_down.transform.eulerAngles = new Vector3(0, 270, 180);
		currentBattlePlane_down.transform.localScale = Vector3.one * 2;
		
		Transform body = currentBattlePlane.transform.FindChild("body");
		if (body != null) {
			body.renderer.sharedMaterial.color = planeColorOnMorning;
		}
	}
	
	private void destroyOj(GameObject oj)
	{
		// Each destroy also forces a garbage collection and asks Unity to unload unused assets, so
		// the plane's loaded resources can be freed.
		Destroy(oj);
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
}
