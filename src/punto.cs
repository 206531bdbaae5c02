using UnityEngine;

/// <summary>
/// Waypoint marker. A car coming from the waypoint before takes this one as its last point passed;
/// a car on the last waypoint reaching marker 0 starts its next lap.
/// </summary>
public class punto : MonoBehaviour
{
	public int mypunto;

	void OnTriggerEnter(Collider other)
	{
		PlayerCar pc = other.GetComponent<PlayerCar>();
		if (pc == null)
			return;
		if (pc.point == mypunto - 1)
			pc.point = mypunto;
		else if (mypunto == 0 && pc.point == PlayerCar.puntos.Count - 1)
		{
			pc.point = 0;
			pc.lap++;
		}
	}
}
