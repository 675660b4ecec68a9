/// <summary>
/// One platform ad backend; positions and sizes are passed as the ints of their enums.
/// </summary>
public interface IVallarixAdmob {
	void Initialize(string[] testDevices);
	void StartBanner(string publisherId, int bannerSize);
	void HideBanner();
	void ShowBanner();
	void SetBannerPosition(int horizontal, int vertical);
	void StartInterstitial(string publisherId);
	void ShowInterstitial();
}
