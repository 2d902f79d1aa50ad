/*
 * Base of the mission planes: subclasses supply the turn, normal-control and destroy steps and
 * call these helpers each frame. Each helper moves the transform's Euler angles or position by a
 * per-second rate times GameManager.deltaTime, which GameManager.Update copies from
 * Time.deltaTime. Init must run before wheelControl, because getAirport's length bounds the runway
 * loop. wheelControl also sets the private ground height that SetShadow reads, so it should run
 * first in a frame.
 */
using UnityEngine;

// Flight state and controls shared by the mission planes; BattlePlane adds take-off, ring course and mission rules.
public abstract class AirPlane : MonoBehaviour
{
	public Transform myTransform;
	public Transform planeWheel;
	public GameObject shadow;
	public BattleCamera battleCamera;
	public Vector2 direct_control;
	public Vector3 deltaMove, originPos, originAngle;
	public bool isSuccess, isOnRunway, isWill_landing, isAdd_speed, isTurn, isLeft, isRight;
	public bool[] getAirport;
	public float fly_speed, addspeed, maxFlySpeed, minFlyspeed, minUpSpeed, stopSpeed, drag, flyDistance;
	public float maxAnglez, maxupAngle, wantedAnglez, next_anglex, next_anglez, tempRatio;
	public float rotate_speed, rotate_back_speed, turn_speed, up_speed, wantedUpAngleLerpSpeed;
	public float posx, posy, posz, origin_height, plane_height, seaHeight, maxHeight, shadowVisionDis;
	private float ground;

	public virtual void Init()
	{
		fly_speed = 0;
		direct_control = Vector2.zero;
		isTurn = isLeft = isRight = isAdd_speed = isWill_landing = false;
		// One flag per runway, so each Init clears the runways reached.
		getAirport = new bool[AirportAndPlaneData.runwayStart.Length];
	}

	public abstract void OnPlaneDestroy();
	protected abstract void NormalControl();
	protected abstract void TurnLeft();
	protected abstract void TurnRight();

	protected bool isFloatEquel(float a, float b)
	{
		// Controls compare through a 0.01 tolerance rather than with ==.
		return Mathf.Abs(a - b) < 0.01f;
	}

	protected void leftAndRightControl()
	{
		// Only a full -1 or 1 turns; any other value lets the roll ease back, and only while
		// isTurn is still set.
		if (isFloatEquel(direct_control.x, -1)) { isTurn = true; TurnLeft(); }
		else if (isFloatEquel(direct_control.x, 1)) { isTurn = true; TurnRight(); }
		else if (isTurn) TurnBackFromLeftRight();
		UpdateAngley();
	}

	// Yaw follows the roll: a full roll (maxAnglez) turns turn_speed degrees a second.
	protected virtual void UpdateAngley()
	{
		Vector3 e = myTransform.eulerAngles;
		// DeltaAngle maps 350 to -10, so left and right rolls give opposite signs. For example,
		// with roll 30, maxAnglez 60, turn_speed 40 and a 0.1 s frame, yaw drops by 2 degrees.
		// maxAnglez must not be zero.
		myTransform.eulerAngles = new Vector3(e.x, e.y - Mathf.DeltaAngle(0, e.z) / maxAnglez * turn_speed * GameManager.deltaTime, e.z);
	}

	void Pitch(float x)
	{
		Vector3 e = myTransform.eulerAngles;
		myTransform.eulerAngles = new Vector3(x, e.y, e.z);
	}

	protected void TurnUp()
	{
		// DeltaAngle turns the stored 0..360 pitch into -180..180, so MoveTowards takes the short
		// way: a reading of 350 becomes -10 and moves toward -maxupAngle by at most
		// wantedUpAngleLerpSpeed degrees a second, without overshooting.
		Pitch(Mathf.MoveTowards(Mathf.DeltaAngle(0, myTransform.eulerAngles.x), -maxupAngle, wantedUpAngleLerpSpeed * GameManager.deltaTime));
	}

	protected void TurnDown()
	{
		Pitch(Mathf.MoveTowards(Mathf.DeltaAngle(0, myTransform.eulerAngles.x), maxupAngle, wantedUpAngleLerpSpeed * GameManager.deltaTime));
	}

	protected void TurnBackFromUpDown()
	{
		// LerpAngle removes a fraction of the remaining pitch each frame, so it nears 0 but has no
		// snap.
		Pitch(Mathf.LerpAngle(myTransform.eulerAngles.x, 0, rotate_back_speed * GameManager.deltaTime));
	}

	protected void TurnBackFromLeftRight()
	{
		Vector3 e = myTransform.eulerAngles;
		next_anglez = Mathf.LerpAngle(e.z, 0, rotate_back_speed * GameManager.deltaTime);
		// With rotate_back_speed times deltaTime at 0.2, a roll of 10 becomes 8. Once it is within
		// 0.5 degrees it snaps to 0 and clears isTurn, so leftAndRightControl stops calling this.
		if (Mathf.Abs(Mathf.DeltaAngle(0, next_anglez)) < 0.5f)
		{
			next_anglez = 0;
			isTurn = false;
		}
		myTransform.eulerAngles = new Vector3(e.x, e.y, next_anglez);
	}

	// Runway contact: within a runway's rectangle and no more than 1 above it, the plane rolls on it at its height.
	protected void wheelControl()
	{
		Vector3 p = myTransform.position;
		// Sea height unless a runway lies under the plane; if runways overlap, the last one wins.
		ground = seaHeight;
		isOnRunway = isWill_landing = false;
		for (int i = 0; i < getAirport.Length; i++)
		{
			Vector3 s = AirportAndPlaneData.runwayStart[i];
			// For example, runway 1 covers z from 3400 to 3800 and x within 20 of its start.
			if (Mathf.Abs(p.x - s.x) > AirportAndPlaneData.runwayWidth / 2 || p.z < s.z || p.z > s.z + AirportAndPlaneData.runwayLength)
				continue;
			ground = s.y;
			if (p.y <= s.y + 1)
			{
				// getAirport[i] stays set for the rest of the flight; only Init clears it.
				isOnRunway = getAirport[i] = true;
				myTransform.position = new Vector3(p.x, s.y, p.z);
			}
			else
				isWill_landing = p.y < s.y + 50 && fly_speed < minUpSpeed;
		}
		// This uses the position read before any snap; the wheels show within 20 of the ground.
		planeWheel.gameObject.active = p.y - ground < 20;
	}

	protected void SetGravityOnWillLanding()
	{
		myTransform.position -= new Vector3(0, up_speed * GameManager.deltaTime, 0);
	}

	protected void SetDragOnLanding()
	{
		// Drag never takes the speed below zero.
		fly_speed = Mathf.Max(0, fly_speed - drag * GameManager.deltaTime);
	}

	protected void bounderJudge()
	{
		Vector3 p = myTransform.position;
		// This caps only the top; there is no floor here.
		if (p.y > maxHeight) myTransform.position = new Vector3(p.x, maxHeight, p.z);
	}

	protected void SetShadow()
	{
		Vector3 p = myTransform.position;
		shadow.transform.position = new Vector3(p.x, ground, p.z);
		shadow.transform.eulerAngles = new Vector3(0, myTransform.eulerAngles.y, 0);
		// The shadow is hidden when the plane is at least shadowVisionDis above the ground.
		shadow.renderer.enabled = p.y - ground < shadowVisionDis;
	}

	protected void controlAfterSuccess()
	{
		TurnBackFromUpDown();
		TurnBackFromLeftRight();
		// After success the plane keeps flying forward while it levels out.
		myTransform.position += myTransform.forward * fly_speed * GameManager.deltaTime;
		SetShadow();
	}
}
