// Stand-in for the UniRate plug-in, which asks the player to rate the game and can't be had here:
// a small working replacement that opens the game's store page when the machine has a network.
using System.Net.NetworkInformation;
using UnityEngine;

public class UniRate {
	static UniRate instance;

	public static UniRate Instance {
		get {
			if (instance == null) instance = new UniRate();
			return instance;
		}
	}

	public void RateIfNetworkAvailable() {
		if (NetworkInterface.GetIsNetworkAvailable())
			Application.OpenURL("market://details?id=" + Application.identifier);
		else
			Debug.Log("UniRate: no network, the store page is not opened");
	}
}
