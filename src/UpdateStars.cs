using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The finish menu's three stars: yellow ones for the place (1st 3, 2nd 2, 3rd 1, else none), the
/// rest silver.
/// </summary>
public class UpdateStars : MonoBehaviour
{
	public Image[] Stars;
	public Sprite YellowStar;
	public Sprite SilverStar;

	public void SetStars(int place)
	{
		int yellow = 0;
		if (place >= 1 && place <= 3)
			yellow = 4 - place;
		for (int i = 0; i < Stars.Length; i++)
			Stars[i].sprite = i < yellow ? YellowStar : SilverStar;
	}
}
