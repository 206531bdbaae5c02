using UnityEngine;

public class Goal : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// Anything carrying a PlayerCar counts. It relies on GameManager.Start having set gamemanager.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		PlayerCar pc = other.GetComponent<PlayerCar>();
		if (pc != null)
		{
			GameManager.gamemanager.Goal(pc);
		}
	}

	// Update is called once per frame
	void Update()
	{
	}
}
