/*
 * Wraps AdMob calls for a scene object whose inspector fields hold ad unit ids, test devices,
 * banner size and position. Awake stores the component in a static field. The static Initialize
 * reads those settings, creates the Android bridge and starts any enabled banner and interstitial.
 * Each later static call checks that Initialize ran and that ads are not removed before passing
 * the call to the bridge. Interstitial load results arrive through two private handlers that raise
 * static events.
 */
using System.Collections.Generic;
using UnityEngine;

public class VallarixAdmob : MonoBehaviour {
	#region Public Variables

	public static bool ShowDebugMenu = false;
	public static bool IsAdsRemoved = false;
	[SerializeField]
	public bool InitializeAutomaticlyOnBeginning = false;
	[SerializeField]
	public VallarixAdmobVerticalPosition BannerVerticalPosition = VallarixAdmobVerticalPosition.Top;
	[SerializeField]
	public VallarixAdmobHorizontalPosition BannerHorizontalPosition = VallarixAdmobHorizontalPosition.Middle;
	[SerializeField]
	public bool UseAndroidBanner = false;
	[SerializeField]
	public string AndroidBannerPublisherId;
	[SerializeField]
	public bool UseAndroidInterstitial = false;
	[SerializeField]
	public string AndroidInterstitialPublisherId;
	[SerializeField]
	public List<string> AndroidTestDevices;
	[SerializeField]
	public bool UseIosBanner = false;
	[SerializeField]
	public string IosBannerPublisherId;
	[SerializeField]
	public bool UseIosInterstitial = false;
	[SerializeField]
	public string IosInterstitialPublisherId;
	[SerializeField]
	public List<string> IosTestDevices;
	[SerializeField]
	public VallarixAdmobAdSize BannerAdSize;

	#endregion

	#region Private Variables

	/// <summary>
	/// Set on the first Initialize call even when ads are removed, so later calls change nothing,
	/// whatever argument they pass.
	/// </summary>
	private static bool _isInitialized;
	/// <summary>
	/// The component whose Awake ran last; Initialize and the Show methods read their settings from
	/// it.
	/// </summary>
	private static VallarixAdmob _variables;
	private static IVallarixAdmob _instance;

	#endregion

	#region Delegates

	public delegate void InterstitialAdLoadFailedEventHandler(VallarixAdmobErrorCode error);

	/// <summary>
	/// Static, so a subscription stays registered across scene instances of this component until it
	/// is removed.
	/// </summary>
	public static event InterstitialAdLoadFailedEventHandler OnInterstitialAdLoadFailed;

	public delegate void InterstitialDidReceiveAdEventHandler();

	public static event InterstitialDidReceiveAdEventHandler OnInterstitialDidReceiveAd;

	#endregion

	private void Awake() {
		_variables = this;
		if (!InitializeAutomaticlyOnBeginning) return;
		Initialize();
	}

	/// <summary>
	/// An instance's Awake must have run first, because this reads _variables. The flag is set
	/// before any bridge call, so if a step below throws, later calls still return early.
	/// </summary>
	public static void Initialize(bool isAdsRemoved = false) {
		if (_isInitialized) return;
		_isInitialized = true;
		IsAdsRemoved = isAdsRemoved;
		if (IsAdsRemoved) return;

		_instance = new VallarixAdmob_Android();

		_instance.Initialize(_variables.AndroidTestDevices.ToArray());

		if (_variables.UseAndroidBanner) {
			// The size and position enums reach the bridge as their integer values, with
			// horizontal before vertical.
			_instance.StartBanner(_variables.AndroidBannerPublisherId, (int) _variables.BannerAdSize);
			_instance.SetBannerPosition((int) _variables.BannerHorizontalPosition, (int) _variables.BannerVerticalPosition);
		}

		if (_variables.UseAndroidInterstitial) _instance.StartInterstitial(_variables.AndroidInterstitialPublisherId);
	}

	/// <summary>
	///     Shows the banner ad with the current veritical and horizontal positions
	/// </summary>
	public static void ShowBanner() {
		if (!_isInitialized) {
			Debug.LogError("VallarixAdmob: Admob is not initialized yet!");
			return;
		}
		// With ads removed, every call returns silently without logging.
		if (IsAdsRemoved) return;

		if (!_variables.UseAndroidBanner) {
			Debug.LogError("VallarixAdmob: Banners for Android is not enabled!");
			return;
		}
		_instance.ShowBanner();
	}

	/// <summary>
	///     Hides the banner ad
	/// </summary>
	public static void HideBanner() {
		if (!_isInitialized) {
			Debug.LogError("VallarixAdmob: Admob is not initialized yet!");
			return;
		}
		// HideBanner does not check UseAndroidBanner, so the call reaches the bridge even when no
		// banner was started.
		if (IsAdsRemoved) return;
		_instance.HideBanner();
	}

	/// <summary>
	///     Sets the banner's horizontal and vertical positions
	/// </summary>
	public static void SetBannerPosition(VallarixAdmobHorizontalPosition horizontal, VallarixAdmobVerticalPosition vertical) {
		if (!_isInitialized) {
			Debug.LogError("VallarixAdmob: Admob is not initialized yet!");
			return;
		}
		if (IsAdsRemoved) return;
		_instance.SetBannerPosition((int) horizontal, (int) vertical);
	}

	/// <summary>
	///     Shows the interstitial ad
	/// </summary>
	public static void ShowInterstitial() {
		if (!_isInitialized) {
			Debug.LogError("VallarixAdmob: Admob is not initialized yet!");
			return;
		}
		if (IsAdsRemoved) return;

		if (!_variables.UseAndroidInterstitial) {
			Debug.LogError("VallarixAdmob: Interstitials for Android is not enabled!");
			return;
		}
		_instance.ShowInterstitial();
	}

	/// <summary>
	///     Event is fired when the interstitial ad fails to load
	/// </summary>
	/// <param name="reason">The numeric VallarixAdmobErrorCode of the failure as a string</param>
	private void OnAdLoadFailed(string reason) {
		// int.Parse throws FormatException on a non-numeric string; "2", for example, becomes the
		// error code with value 2.
		var error = (VallarixAdmobErrorCode) int.Parse(reason);
		Debug.Log("VallarixAdmob: OnAdLoadFailed: " + error);
		// The null check skips the invoke when nothing has subscribed.
		if (OnInterstitialAdLoadFailed != null) {
			OnInterstitialAdLoadFailed(error);
		}
	}

	/// <summary>
	///     Event is fired when the interstitial ad is successfully loaded
	/// </summary>
	private void InterstitialDidReceiveAd() {
		Debug.Log("VallarixAdmob: InterstitialDidReceiveAd!");
		if (OnInterstitialDidReceiveAd != null) {
			OnInterstitialDidReceiveAd();
		}
	}
}
