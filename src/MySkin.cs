/*
 * Skins one racer when it starts. Computer-driven cars get a random rider texture and a random
 * vehicle texture from the Colors_Textures lists on the main camera, while the human player's car
 * uses the indices saved by the shop. The vehicle texture goes on the body and all four wheels.
 */
using UnityEngine;

public class MySkin : MonoBehaviour
{

	public bool isRandom;
	public int SelectedColBike;
	public int SelectedSkinPlayer;
	public Renderer rPlayer;
	public Renderer rATV;

	public Renderer FLWheel, RLWheel, BLWheel, BRWheel;

	Colors_Textures CT;
	void Start ()
	{
		CT = Camera.main.GetComponent<Colors_Textures> ();

		if (!GetComponent<PlayerCar> ().Human)
			isRandom = true;

		if (isRandom) {
			SelectedSkinPlayer = Random.Range (0, CT.Tex_Player.Count);
			SelectedColBike = Random.Range (0, CT.Col_ATV.Count);



		} else {
			SelectedSkinPlayer = PlayerPrefs.GetInt ("Selected_Player_Skin", 0);
			SelectedColBike = PlayerPrefs.GetInt ("Selected_ATV_Skin", 0);

		}

		rPlayer.material.mainTexture = CT.Tex_Player [SelectedSkinPlayer];

		rATV.material.mainTexture = CT.Col_ATV [SelectedColBike];
		BRWheel.material.mainTexture = CT.Col_ATV [SelectedColBike];
		BLWheel.material.mainTexture = CT.Col_ATV [SelectedColBike];
		RLWheel.material.mainTexture = CT.Col_ATV [SelectedColBike];
		FLWheel.material.mainTexture = CT.Col_ATV [SelectedColBike];
	}


}
