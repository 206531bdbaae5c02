using UnityEngine;

public class mobileonly : MonoBehaviour
{
	public bool mobile = true;
	// Use this for initialization
	void Start()
	{
		// Objects with mobile=true stay only on Android, iPhone and WP8; objects with mobile=false
		// stay only elsewhere.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player)
		{
			if (!mobile)
				gameObject.SetActive(false);
		}
		else
		{
			if (mobile)
				gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update()
	{
	}
}
