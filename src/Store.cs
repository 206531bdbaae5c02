/*
 * Runs the skin shop, where the player browses rider and vehicle textures by a current index. Each
 * skin shows as selected, owned, buyable for coins or locked behind the exclusive pack. Coins,
 * ownership flags and the chosen skins live in PlayerPrefs and are saved on each change.
 * Real-money purchases go through Unity_IAP, and PurchaseCallBack applies their results. The
 * static PlayReady, LevelToLoad and isPlay fields pass state between the menu, race and shop
 * scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
	/// <summary>
	/// These hold the saved choice, while the Current fields hold the index being previewed; when
	/// the two match, the preview reads Selected.
	/// </summary>
	int SelectedATV;
	int SelectedPlayer;

	public Renderer rPlayer;
	public Renderer rATV;

	Colors_Textures CT;
	int CurrentATV;

	int CurrentPlayer;

	public int PricePlayer;
	public int PriceATV;

	public GameObject ButtonBuyATV, ButtonSelectATV, ButtonBuyPlayer, ButtonSelectPlayer, ExclusivePlayer, ExclusiveATV;
	public Text T_PriceATV, T_PricePlayer, T_Money;

	public int Money;

	public bool resetData;

	public GameObject Prompt;

	public static bool isPlay;


	/// <summary>
	/// The scene that opens the shop sets this when a race should follow; Start turns it into the
	/// next-level button and clears it.
	/// </summary>
	public static bool PlayReady;
	public static int LevelToLoad;


	bool BoughtSuperPack,BoughtExclusive;

	public GameObject SuperPackButton;
	public GameObject NoAdsButton;
	public GameObject NextLevelButton;
	void Start()
	{
		Prompt.SetActive(false);
		if (PlayReady)
			NextLevelButton.SetActive (true);
		else
			NextLevelButton.SetActive (false);
		PlayReady = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Resets time to normal in case the shop was reached from a paused race.
		Time.timeScale = 1f;


		if (PlayerPrefs.GetInt ("SuperPack", 0) == 1)
			BoughtSuperPack = true;
		else
			BoughtSuperPack = false;

		if (PlayerPrefs.GetInt ("Excluisve", 0) == 1)
			BoughtExclusive = true;
		else
			BoughtExclusive = false;


		if (PlayerPrefs.GetInt ("Ads", 0) == 0)
			NoAdsButton.SetActive (true);
		else
			NoAdsButton.SetActive (false);



		

		if (BoughtSuperPack)
			SuperPackButton.SetActive (false);
		else
			SuperPackButton.SetActive (true);



		// This inspector switch clears the bought flags for indices 1 to 14, the selections, the
		// coins and two completion keys.
		if (resetData) {
			for (int a = 1; a < 15; a++) {
				PlayerPrefs.SetInt ("Atv_Bought_" + a.ToString (), 0);
				PlayerPrefs.SetInt ("Player_Bought_" + a.ToString (), 0);
		
			}


			PlayerPrefs.SetInt ("Selected_Player_Skin", 0);
			PlayerPrefs.SetInt ("Selected_ATV_Skin", 0);
			PlayerPrefs.SetInt ("Current_Money", 0);
			PlayerPrefs.SetInt ("CompletedSnow", 0);
			PlayerPrefs.SetInt ("CompletedGreen", 0);

		
		
		
			PlayerPrefs.Save ();
		}
		// Index 0 of both lists is always owned, so the default skins can always be selected.
		PlayerPrefs.SetInt ("Atv_Bought_0", 1);
		PlayerPrefs.SetInt ("Player_Bought_0", 1);
	
		PlayerPrefs.Save ();




		CT = Camera.main.GetComponent<Colors_Textures> ();

		SelectedATV = PlayerPrefs.GetInt ("Selected_ATV_Skin", 0);
		SelectedPlayer = PlayerPrefs.GetInt ("Selected_Player_Skin", 0);

		CurrentATV = SelectedATV;
		CurrentPlayer = SelectedPlayer;

		Show_Color_ATV ();
		Show_Color_Player ();
		Money = PlayerPrefs.GetInt ("Current_Money", 0);


	}

	void Update ()
	{
		// The text is refreshed every frame, so coin changes from purchases or callbacks show
		// without extra calls.
		T_Money.text = "You Have : " + Money.ToString () + " coins";
	
	
	}



	public void GoToLevel()
	{


		FindObjectOfType<Loading_Manager> ().Load_Level (LevelToLoad,1.5f, true);
	}







	public void OnNext_ATV ()
	{



		// Wraps past the end to 0; OnPrevious_ATV wraps below 0 to the last index.
		CurrentATV++;
		if (CurrentATV >= CT.Col_ATV.Count)
			CurrentATV = 0;

		Show_Color_ATV ();
	}

	public enum PurchasableItems{
	
		Coins500,
		Coins1000,
		SuperPack,
		NoAds,
		Level6Unlock,
		Exclusive
	
	}

	public void OnPrevious_ATV ()
	{
		CurrentATV--;
		if (CurrentATV < 0)
			CurrentATV = CT.Col_ATV.Count - 1;

		Show_Color_ATV ();
	}

	public void SelectOrPurchaseATV ()
	{
		Debug.Log ("Purchaser Calling SelectOrPurchase");
		// Vehicle index 9 is never sold for coins and is owned only through the exclusive pack;
		// player index 12 works the same way below.
		if (CurrentATV == 9) {
			if (BoughtExclusive)
				Select_ATV ();
			else {
				Debug.Log ("Purchaser Calling Get Exclusive");
				GetExclusive ();
			}
		} else {
			if (PlayerPrefs.GetInt ("Atv_Bought_" + CurrentATV, 0) == 1)
				Select_ATV ();
			else
				Purchase_ATV ();
		}
	}
	public void SelectOrPurchasePlayer ()
	{
		if (CurrentPlayer == 12) {
			if (BoughtExclusive)
				Select_Player ();
			else
				GetExclusive ();
		} else {
			if (PlayerPrefs.GetInt ("Player_Bought_" + CurrentPlayer, 0) == 1)
				Select_Player ();
			else {
				Purchase_Player ();
			}
		}
	}
	void Show_Color_ATV ()
	{
		// sharedMaterial changes the material asset itself rather than a per-renderer copy. The
		// label uses 1-based numbers: CurrentATV 3 with PriceATV 500 reads "Buy skin 4 for 500
		// coins".
		rATV.sharedMaterial.mainTexture = CT.Col_ATV [CurrentATV];
		if (CurrentATV == SelectedATV) {
			ButtonBuyATV.SetActive (false);
			ButtonSelectATV.SetActive (false);
			ExclusiveATV.SetActive (false);
			T_PriceATV.text = "Selected";

		} else if (CurrentATV == 9) {
			if (BoughtExclusive) {
				ButtonBuyATV.SetActive (false);
				ButtonSelectATV.SetActive (true);
				ExclusiveATV.SetActive (false);
				T_PriceATV.text = "Skin " + (CurrentATV + 1).ToString () + " Purchased";
			} else {
				ExclusiveATV.SetActive (true);
				ButtonBuyATV.SetActive (false);
				ButtonSelectATV.SetActive (false);
				T_PriceATV.text = "Available in Exclusive pack";
			}
		} else {
			if (PlayerPrefs.GetInt ("Atv_Bought_" + CurrentATV, 0) == 1) {
				ButtonBuyATV.SetActive (false);
				ExclusiveATV.SetActive (false);
				ButtonSelectATV.SetActive (true);
				T_PriceATV.text = "Skin " + (CurrentATV + 1).ToString () + " Purchased";
			} else
			{
				ButtonBuyATV.SetActive (true);
				ButtonSelectATV.SetActive (false);
				ExclusiveATV.SetActive (false);
				T_PriceATV.text = "Buy skin " + (CurrentATV + 1).ToString () + " for " + PriceATV.ToString () + " coins";

			}
		}






	}



	public void Select_ATV ()
	{
		PlayerPrefs.SetInt ("Selected_ATV_Skin", CurrentATV);
		PlayerPrefs.Save ();
		SelectedATV = CurrentATV;

		Show_Color_ATV ();
	}


	public void Purchase_ATV ()
	{
		// Coins are spent only when the balance covers the price; otherwise the prompt opens and
		// nothing is saved.
		if (Money >= PriceATV) {
		
			Money -= PriceATV;
			PlayerPrefs.SetInt ("Current_Money", Money);

			PlayerPrefs.SetInt ("Atv_Bought_" + CurrentATV, 1);
			PlayerPrefs.Save ();
			Show_Color_ATV ();
		} else {
			Prompt.SetActive (true);
			print ("Dont Have enough money");
		}

	}






	public void OnNext_Player ()
	{
		CurrentPlayer++;
		if (CurrentPlayer >= CT.Tex_Player.Count)
			CurrentPlayer = 0;


		Show_Color_Player ();
	}

	public void OnPrevious_Player ()
	{
		CurrentPlayer--;
		if (CurrentPlayer < 0)
			CurrentPlayer = CT.Tex_Player.Count - 1;

		Show_Color_Player ();
	}

	public void GetSuperPack(){
		Unity_IAP p = FindObjectOfType<Unity_IAP> ();
		if (p)
			p.BuyNow_Super_Pack ();
	}

	public void GetExclusive(){
		Unity_IAP p = FindObjectOfType<Unity_IAP> ();
		if (p)
			p.BuyNow_Exclusive_Set ();
	}

	public void Get500Coins(){
		Unity_IAP p = FindObjectOfType<Unity_IAP> ();
		if (p)
			p.BuyNow_Coins_500 ();
	}
	public void Get1000Coins(){
		Unity_IAP p = FindObjectOfType<Unity_IAP> ();
		if (p)
			p.BuyNow_Coins_1000 ();
	}
		
	public void NoAds(){
	
		Unity_IAP p = FindObjectOfType<Unity_IAP> ();
		if (p)
			p.BuyNow_No_Ads ();

	}




	/// <summary>
	/// Level6Unlock has no case here, so it leaves the shop unchanged.
	/// </summary>
	public void PurchaseCallBack(PurchasableItems Item)
	{
		switch (Item) {
		case PurchasableItems.Coins1000:
			Money += 1000;
			PlayerPrefs.SetInt ("Current_Money", Money);
			PlayerPrefs.Save ();
			break;
		
		case PurchasableItems.Coins500:
			Money += 500;
			PlayerPrefs.SetInt ("Current_Money", Money);
			PlayerPrefs.Save ();
			break;
		case PurchasableItems.NoAds:
			NoAdsButton.SetActive (false);
			PlayerPrefs.SetInt ("Ads", 1);
			PlayerPrefs.Save ();
			break;
		// The super pack grants 1000 coins and also removes ads, hiding both its own button and
		// the no-ads button.
		case PurchasableItems.SuperPack:


			Money += 1000;
			PlayerPrefs.SetInt ("Current_Money", Money);



			SuperPackButton.SetActive (false);
			BoughtSuperPack = true;
			PlayerPrefs.SetInt ("SuperPack", 1);




			NoAdsButton.SetActive (false);
			PlayerPrefs.SetInt ("Ads", 1);
			PlayerPrefs.Save ();


			break;
		case PurchasableItems.Exclusive:

			BoughtExclusive = true;
			PlayerPrefs.SetInt ("Excluisve", 1);
			PlayerPrefs.Save ();
			// Redrawing both previews lets a displayed exclusive skin switch from locked to
			// selectable at once.
			Show_Color_Player ();
			Show_Color_ATV ();
			break;




		}
	}
	void Show_Color_Player ()
	{
		rPlayer.sharedMaterial.mainTexture = CT.Tex_Player [CurrentPlayer];
		if (CurrentPlayer == SelectedPlayer) {
			ButtonBuyPlayer.SetActive (false);
			ButtonSelectPlayer.SetActive (false);
			ExclusivePlayer.SetActive (false);
			T_PricePlayer.text = "Selected";

		} else if (CurrentPlayer == 12) {

			if (BoughtExclusive) {
				ButtonBuyPlayer.SetActive (false);
				ButtonSelectPlayer.SetActive (true);
				ExclusivePlayer.SetActive (false);
				T_PricePlayer.text = "Skin " + (CurrentPlayer + 1).ToString () + " Purchased";
			} else {
				ButtonBuyPlayer.SetActive (false);
				ButtonSelectPlayer.SetActive (false);
				ExclusivePlayer.SetActive (true);
				T_PricePlayer.text = "Available in Exclusive pack";
			}
		} else {
			if (PlayerPrefs.GetInt ("Player_Bought_" + CurrentPlayer, 0) == 1) {
				ButtonBuyPlayer.SetActive (false);
				ButtonSelectPlayer.SetActive (true);
				ExclusivePlayer.SetActive (false);
				T_PricePlayer.text = "Skin " + (CurrentPlayer + 1).ToString () + " Purchased";
			} else
			{
				ButtonBuyPlayer.SetActive (true);
				ButtonSelectPlayer.SetActive (false);
				ExclusivePlayer.SetActive (false);
				T_PricePlayer.text = "Buy skin " + (CurrentPlayer + 1).ToString () + " for " + PricePlayer.ToString () + " coins";

			}
		}

		

	}



	public void Select_Player ()
	{
		PlayerPrefs.SetInt ("Selected_Player_Skin", CurrentPlayer);
		PlayerPrefs.Save ();
		SelectedPlayer = CurrentPlayer;

		Show_Color_Player ();
	}


	public void Purchase_Player ()
	{
		if (Money >= PricePlayer) {
			Money -= PricePlayer;
			PlayerPrefs.SetInt ("Current_Money", Money);
			PlayerPrefs.SetInt ("Player_Bought_" + CurrentPlayer, 1);
			PlayerPrefs.Save ();
			Show_Color_Player ();
		} else {
			Prompt.SetActive (true);
			print ("Dont Have enough money");
		}

	}







	public void MoreGamesClick ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void On_MainMenu ()
	{
		FindObjectOfType<Loading_Manager> ().Load_Level (1, 0.1f, false);
	}


}
