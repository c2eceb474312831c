/*
 * A static flag makes the banner request happen at most once per run.
 */
using UnityEngine;

public static class Constance {
	private static bool isRequestBanner = false;

	public static void RequestBanner(){
		if (!isRequestBanner) {
			SingletonMono<GoogleAdsHandler>.Instance.InitBanner ();
			isRequestBanner = true;
		}
	}
}
