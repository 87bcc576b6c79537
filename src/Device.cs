/*
 * Static helpers wrap the platform for the rest of the game: the device id and network state come
 * from the iPhoneSettings API, and every other call goes to an Android Java utility object created
 * afresh, with the current Unity player activity passed in where the call needs it. The three
 * shorter launchGameOrStore overloads fill in defaults and funnel into the four-argument one,
 * which launches an installed package or opens its store page. The file helpers resolve a filename
 * to a path through Java before doing the reading or writing with System.IO.
 */
using UnityEngine;

public class Device
{
	public static string getDeviceId ()
	{
		return iPhoneSettings.uniqueIdentifier;
	}

	public static string getDeviceType ()
	{
		// The type is a fixed string, whatever device the code runs on.
		return "android";
	}

	public static bool hasNetworkConnection ()
	{
		// Any reachability state other than NotReachable counts as connected; no request is made
		// to check a server.
		return iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable;
	}

	/// <summary>
	/// The tournament listing is copied into a SlotListing of its three shared fields, and the game
	/// is launched with autoRun set and the tournament id passed along.
	/// </summary>
	public static void launchGameOrStore (TournamentListing tl) {
        Device.launchGameOrStore(new SlotListing
            {
                androidPackage = tl.androidPackage,
                iosId = tl.iosId,
                code = tl.code
            }, true, tl.tournamentId);
	}

    /// <summary>
    /// Defaults are no auto-run and tournament id 0.
    /// </summary>
    public static void launchGameOrStore (SlotListing listing) {
        Device.launchGameOrStore(listing, false, 0);
    }

    public static void launchGameOrStore (SlotListing listing, bool autoRun) {
        Device.launchGameOrStore(listing, autoRun, 0);
    }

    public static void launchGameOrStore (SlotListing listing, bool autoRun, ulong tournamentId) {
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject unityUtils = new AndroidJavaObject("com.pelreto.AndroidUnityUtils.AndroidUnityUtils");
        // The installed check picks the path: launch the package directly, or send the user to a
        // store page for it.
        bool installed = unityUtils.Call<bool>("packageIsInstalled", activity, listing.androidPackage);
		if (installed) {
            // launching via intent doesn't support long data - cast it as an int
            int tId = (int)tournamentId;
            unityUtils.Call("launchActivity", activity, listing.androidPackage, autoRun, tId);
		} else {
			// GameData.AMAZON_BUILD selects which store opens; the same switch is used by
			// launchAppReview.
			if(GameData.AMAZON_BUILD) {
				unityUtils.Call("launchAmazonMarket", activity, listing.androidPackage);
			} else {
				unityUtils.Call("launchMarket", activity, listing.androidPackage);
			}
		}
	}

    public static bool consumeAutoRunFlag () {
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject unityUtils = new AndroidJavaObject("com.pelreto.AndroidUnityUtils.AndroidUnityUtils");
        return unityUtils.Call<bool>("consumeAutoRunFlag", activity);
    }

    public static int consumeAutoTournamentId () {
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject unityUtils = new AndroidJavaObject("com.pelreto.AndroidUnityUtils.AndroidUnityUtils");
        return unityUtils.Call<int>("consumeAutoTournamentId", activity);
    }

	public static void showAd () {
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject unityUtils = new AndroidJavaObject("com.pelreto.AndroidUnityUtils.AndroidUnityUtils");
		unityUtils.Call("showAd", activity);
	}

	public static void launchAppReview () {
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject unityUtils = new AndroidJavaObject("com.pelreto.AndroidUnityUtils.AndroidUnityUtils");
		// The review goes to this game's own package, GameData.package, in whichever store the
		// build targets.
		if(GameData.AMAZON_BUILD) {
			unityUtils.Call("launchAmazonMarket", activity, GameData.package);
		} else {
			unityUtils.Call("launchMarket", activity, GameData.package);
		}
	}

	public static string getFilePath (string filename) {
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject unityUtils = new AndroidJavaObject("com.pelreto.AndroidUnityUtils.AndroidUnityUtils");
		// This is a static Java method called through the instance, given the activity and the
		// bare filename.
		return unityUtils.CallStatic<string>("getFilePath", activity, filename);
	}

	public static void makeFilePath (string path) {
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject unityUtils = new AndroidJavaObject("com.pelreto.AndroidUnityUtils.AndroidUnityUtils");
		// Takes the full resolved path, not a filename; the int result is discarded.
		unityUtils.CallStatic<int>("makeFilePath", path);
	}

	public static void writeBytesToFile (string filename, byte[] data) {
		string filepath = Device.getFilePath(filename);
		// The path must be resolved first and makeFilePath run on it before WriteAllBytes, which
		// replaces any existing file.
		Device.makeFilePath(filepath);
		System.IO.File.WriteAllBytes(filepath, data);
	}

	public static byte[] readBytesFromFile (string filename) {
		string filepath = Device.getFilePath(filename);
		// ReadAllBytes throws if the file is missing, so callers can check fileExists first.
		return System.IO.File.ReadAllBytes(filepath);
	}

	public static bool fileExists (string filename) {
		string filepath = Device.getFilePath(filename);
		// Exists is evaluated once for the log and again for the result.
		Debug.Log("checking if exists: " + filepath + " " + System.IO.File.Exists(filepath));
		return System.IO.File.Exists(filepath);
	}
}
