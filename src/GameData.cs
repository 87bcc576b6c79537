/*
 * Static configuration for one standalone game: server base, package id, store and scene
 * identifiers, and the flag that sends Device store launches to the Amazon market.
 */
using UnityEngine;

public class GameData
{
	public static string server = "http://m1.mobile.example/slotpack1";

	public static string package = "com.pelreto.standalone.alice";
	public static string appleId = "YOUR_APPLE_APP_ID";
	public static string gameCode = "alice";
	public static string gameSceneName = "AliceSlotGame";

	public static bool AMAZON_BUILD = false;

	public static string tjId = "YOUR_TAPJOY_APP_ID";
	public static string tjKey = "YOUR_TAPJOY_SECRET_KEY";
	public static string tjSpinPpa = string.Empty;
}
