// Stand-in for the Java side of the ad plug-in (com.vallarix.admob.VallarixAdmob, the ad network):
// shows no ads, keeps and logs what it is asked and answers the scene object "VallarixAdmob".
using com.unity3d.player;
using UnityEngine;

namespace com.vallarix.admob {
	public class VallarixAdmob {
		// Static, one ad view per app, so tests can read it without reaching the instance; the
		// engine's reset re-runs these initializers.
		private static bool _isBannerStarted = false;
		private static bool _isBannerShown = false;
		private static int _bannerHorizontal = 1;
		private static int _bannerVertical = 0;
		private static string _interstitialPublisherId = null;
		private static bool _isInterstitialLoaded = false;
		private static int _interstitialsShown = 0;

		private static string[] _horizontalNames = { "Left", "Middle", "Right" };
		private static string[] _verticalNames = { "Top", "Middle", "Bottom" };

		public static bool IsBannerShown { get { return _isBannerShown; } }
		/// <summary>
		/// 0 Left, 1 Middle, 2 Right.
		/// </summary>
		public static int BannerHorizontal { get { return _bannerHorizontal; } }
		/// <summary>
		/// 0 Top, 1 Middle, 2 Bottom.
		/// </summary>
		public static int BannerVertical { get { return _bannerVertical; } }
		public static int InterstitialsShown { get { return _interstitialsShown; } }

		public void Initialize(string[] testDevices) {
			Log(string.Format("initialized with test devices [{0}]",
				testDevices == null ? "" : string.Join(", ", testDevices)));
		}

		/// <summary>
		/// The banner is shown as soon as it is started, as an ad view is once it is laid out.
		/// </summary>
		public void StartBanner(string publisherId, int bannerSize) {
			_isBannerStarted = true;
			_isBannerShown = true;
			Log(string.Format("banner started for {0}, size {1}, shown at {2}", publisherId, bannerSize, PositionName()));
		}

		public void ShowBanner() {
			if (!_isBannerStarted) {
				Log("no banner started to show");
				return;
			}
			_isBannerShown = true;
			Log(string.Format("banner shown at {0}", PositionName()));
		}

		public void HideBanner() {
			_isBannerShown = false;
			Log("banner hidden");
		}

		public void SetBannerPosition(int horizontal, int vertical) {
			_bannerHorizontal = horizontal;
			_bannerVertical = vertical;
			Log(string.Format("banner moved to {0} ({1})", PositionName(), _isBannerShown ? "shown" : "hidden"));
		}

		public void StartInterstitial(string publisherId) {
			_interstitialPublisherId = publisherId;
			LoadInterstitial();
		}

		public void ShowInterstitial() {
			if (!_isInterstitialLoaded) {
				Log("no interstitial loaded to show");
				return;
			}
			_isInterstitialLoaded = false;
			_interstitialsShown++;
			Log(string.Format("interstitial shown ({0} so far)", _interstitialsShown));
			LoadInterstitial();
		}

		private void LoadInterstitial() {
			_isInterstitialLoaded = true;
			Log(string.Format("interstitial loaded for {0}", _interstitialPublisherId));
			UnityPlayer.UnitySendMessage("VallarixAdmob", "InterstitialDidReceiveAd", "");
		}

		private static string PositionName() {
			return string.Format("{0} {1}", Name(_horizontalNames, _bannerHorizontal), Name(_verticalNames, _bannerVertical));
		}

		private static string Name(string[] names, int index) {
			return index >= 0 && index < names.Length ? names[index] : index.ToString();
		}

		private static void Log(string text) {
			Debug.Log("VallarixAdmob (stand-in): " + text);
		}
	}
}
