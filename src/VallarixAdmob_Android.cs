/*
 * Forwards each ad call to one Java object by method name through Unity's JNI helpers, passing
 * ints and strings unchanged.
 */
using UnityEngine;

/// <summary>
/// Every call goes to one Java object created in Initialize; calling anything before Initialize
/// fails because _admobObject is still null.
/// </summary>
public class VallarixAdmob_Android : IVallarixAdmob {
    #region Private Variables

    private AndroidJavaObject _admobObject;

    #endregion

    public void Initialize(string[] testDevices) {
        _admobObject = new AndroidJavaObject("com.vallarix.admob.VallarixAdmob");
        // The string[] goes through raw JNI as a single Java array argument; passed to Call's
        // params object[], it would be spread into separate arguments.
        var testDevicesArray = AndroidJNIHelper.ConvertToJNIArray(testDevices);
        var parameters = new jvalue[1];
        parameters[0].l = testDevicesArray;
        // Looked up by name alone, with no signature given.
        var methodId = AndroidJNIHelper.GetMethodID(_admobObject.GetRawClass(), "Initialize");
        AndroidJNI.CallVoidMethod(_admobObject.GetRawObject(), methodId, parameters);
    }

    public void StartBanner(string publisherId, int bannerSize) {
        _admobObject.Call("StartBanner", publisherId, bannerSize);
    }

    public void HideBanner() {
        _admobObject.Call("HideBanner");
    }

    public void ShowBanner() {
        _admobObject.Call("ShowBanner");
    }

    public void SetBannerPosition(int horizontal, int vertical) {
        // Java receives the enum integers produced by VallarixAdmob, horizontal first.
        _admobObject.Call("SetBannerPosition", horizontal, vertical);
    }

    public void StartInterstitial(string publisherId) {
        _admobObject.Call("StartInterstitial", publisherId);
    }

    public void ShowInterstitial() {
        _admobObject.Call("ShowInterstitial");
    }
}
