/*
 * Implements the same bridge interface by calling native functions linked into the iOS app, one
 * extern per method, with arguments passed straight through.
 */
using System.Runtime.InteropServices;

public class VallarixAdmob_iOS : IVallarixAdmob {
	/// <summary>
	/// "__Internal" binds to symbols statically linked into the app binary rather than a separate
	/// library; strings are marshalled as C strings.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _Initialize(string testDeviceId);

	[DllImport("__Internal")]
	private static extern void _StartInterstitial(string publisherId);

	[DllImport("__Internal")]
	private static extern void _ShowInterstitial();

	[DllImport("__Internal")]
	private static extern void _StartBanner(string publisherId, int bannerSize);

	[DllImport("__Internal")]
	private static extern void _ShowBanner();

	[DllImport("__Internal")]
	private static extern void _HideBanner();

	[DllImport("__Internal")]
	private static extern void _SetBannerPosition(int horizontal, int vertical);

	/// <summary>
	/// A null testDevices array throws on the Length check.
	/// </summary>
	public void Initialize(string[] testDevices) {
		// Only the first test device is passed on; an empty array, as in a release build, passes none.
		_Initialize(testDevices.Length > 0 ? testDevices[0] : null);
	}

	public void StartBanner(string publisherId, int bannerSize) {
		// bannerSize is the integer value of the size enum.
		_StartBanner(publisherId, bannerSize);
	}

	public void HideBanner() {
		_HideBanner();
	}

	public void ShowBanner() {
		_ShowBanner();
	}

	public void SetBannerPosition(int horizontal, int vertical) {
		_SetBannerPosition(horizontal, vertical);
	}

	public void StartInterstitial(string publisherId) {
		_StartInterstitial(publisherId);
	}

	public void ShowInterstitial() {
		_ShowInterstitial();
	}
}
