using UnityEngine;

public class moneda : MonoBehaviour

{
	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// Any trigger contact removes the coin, whatever entered.
	/// </summary>
	void OnTriggerEnter()
	{
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update()
	{
	}
}
