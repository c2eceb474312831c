// Stand-in for the mobile ad SDK (GoogleMobileAds.Api), which can't be had here: a plain stand-in
// that reaches no ad service. An ad loads at once, and what a player would see of it is one line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdSize { SmartBanner }

	public enum AdPosition { Bottom }

	public enum Gender { Male }

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	/// <summary>
	/// The events and the loading that banners and interstitials share.
	/// </summary>
	public class Ad {
		public EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		protected bool loaded;

		public virtual void LoadAd(AdRequest request) {
			loaded = true;
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad {
		readonly AdSize size;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position) {
			this.size = size;
			this.position = position;
		}

		// A banner shows once it is loaded.
		public override void LoadAd(AdRequest request) {
			base.LoadAd(request);
			Show();
		}
		public void Show() { Debug.Log("ad: " + size + " banner shown at the " + position); }
		public void Hide() { Debug.Log("ad: banner hidden"); }
	}

	public class InterstitialAd : Ad {
		public InterstitialAd(string adUnitId) { }

		public bool IsLoaded() { return loaded; }

		// An interstitial shows once; another must be loaded for the next time.
		public void Show() {
			loaded = false;
			Debug.Log("ad: interstitial shown");
			if (AdOpened != null) AdOpened(this, EventArgs.Empty);
		}

		public void Destroy() { loaded = false; }
	}
}
