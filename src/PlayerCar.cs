using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A racer. The human's car drives on horizontalS and verticalS; every other car, and the player's
/// once Goal has made it non-human, steers for its next waypoint at full throttle. Nothing moves
/// before the countdown is over.
/// </summary>
public class PlayerCar : MonoBehaviour
{
	public static List<Vector3> puntos;
	public static float horizontalS, verticalS;

	public bool Human;
	public int point = 0;
	public int lap = 1;
	public bool finished;
	public int PositionInRace;
	public float horizontal;
	public Vector3 relativeVelocity;

	public float topSpeed = 20;
	// Degrees a second at full lock and top speed; turning scales with speed, so a steady steering
	// value drives the same circle whatever the speed.
	public float turnSpeed = 90;
	public float acceleration = 10;

	void Update()
	{
		if (GameManager.count > 0)
			return;

		Vector3 toNext = NextPoint() - transform.position;
		float vertical;
		if (Human)
		{
			horizontal = horizontalS;
			vertical = verticalS;
			GameManager.gamemanager.GoingWrongWay(Vector3.Dot(transform.forward, toNext) < 0);
		}
		else
		{
			float angle = Mathf.DeltaAngle(transform.eulerAngles.y, Mathf.Atan2(toNext.x, toNext.z) * Mathf.Rad2Deg);
			horizontal = Mathf.Clamp(angle / 20, -1, 1);
			vertical = 1;
		}

		// Reverse is at most half the top speed.
		float target = vertical < 0 ? vertical * topSpeed / 2 : vertical * topSpeed;
		relativeVelocity.z = Mathf.MoveTowards(relativeVelocity.z, target, acceleration * Time.deltaTime);
		transform.Rotate(0, horizontal * turnSpeed * relativeVelocity.z / topSpeed * Time.deltaTime, 0);
		transform.position += transform.forward * relativeVelocity.z * Time.deltaTime;
	}

	Vector3 NextPoint()
	{
		return puntos[(point + 1) % puntos.Count];
	}

	/// <summary>
	/// 1 + the cars ahead: more laps, else a later point, else nearer the next waypoint.
	/// </summary>
	public int GetCarPosition(PlayerCar[] cars)
	{
		PositionInRace = 1;
		foreach (PlayerCar car in cars)
		{
			if (car.lap > lap || (car.lap == lap && (car.point > point || (car.point == point && car.DistanceToNext() < DistanceToNext()))))
				PositionInRace++;
		}
		return PositionInRace;
	}

	float DistanceToNext()
	{
		return Vector3.Distance(transform.position, NextPoint());
	}
}
