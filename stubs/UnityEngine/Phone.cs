// Stand-in for the Unity engine's phone side (not the engine, and not a phone): the device
// settings, Unity's Android bridge, and the maker's phone plug-in behind it. The plug-in prints
// what the phone was asked to open or show, reads the installed packages from the environment
// variable ANDROID_INSTALLED_PACKAGES (comma-separated) and keeps files in ANDROID_FILES_DIR,
// else in a folder under the system temp folder.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum iPhoneNetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaWiFiNetwork
    }

    public static class iPhoneSettings
    {
        // Worked out from this machine's name and network hardware addresses.
        public static string uniqueIdentifier
        {
            get
            {
                string machine = Environment.MachineName + string.Concat(NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress().ToString()));
                return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(machine))).ToLowerInvariant();
            }
        }

        public static iPhoneNetworkReachability internetReachability
        {
            get
            {
                // Any non-loopback interface that is up counts as Wi-Fi in this stub, so the
                // carrier-data value is never returned, unlike Unity on a phone, which reports a
                // mobile connection as carrier data.
                bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                return up ? iPhoneNetworkReachability.ReachableViaWiFiNetwork : iPhoneNetworkReachability.NotReachable;
            }
        }
    }

    public class AndroidJavaObject
    {
        protected readonly string m_sClassName;

        /// <summary>
        /// The constructor arguments are ignored in this stub, unlike Unity, which passes them to
        /// the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_sClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            AndroidUnityUtils.Invoke(m_sClassName, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)AndroidUnityUtils.Invoke(m_sClassName, methodName, args);
        }

        /// <summary>
        /// CallStatic goes to the same handler as Call in this stub, so static and instance methods
        /// are not told apart as they are in Unity.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)AndroidUnityUtils.Invoke(m_sClassName, methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            // Only UnityPlayer.currentActivity is known to this stub and any other static field
            // throws, unlike Unity, which reads any static field of the Java class.
            if (m_sClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            throw new InvalidOperationException("no static field " + fieldName + " on " + m_sClassName);
        }
    }

    // The plug-in com.pelreto.AndroidUnityUtils.AndroidUnityUtils, and the phone it runs on.
    internal static class AndroidUnityUtils
    {
        private static bool s_bAutoRun;
        private static int s_iTournamentId;

        public static object Invoke(string className, string methodName, object[] args)
        {
            if (className != "com.pelreto.AndroidUnityUtils.AndroidUnityUtils")
            {
                throw new InvalidOperationException("no Java class " + className);
            }

            switch (methodName)
            {
                case "packageIsInstalled":
                    string installed = Environment.GetEnvironmentVariable("ANDROID_INSTALLED_PACKAGES") ?? string.Empty;
                    return installed.Split(',').Select(p => p.Trim()).Contains((string)args[1]);
                case "launchActivity":
                    s_bAutoRun = (bool)args[2];
                    s_iTournamentId = (int)args[3];
                    Console.WriteLine("phone: launch " + args[1] + " with auto-run " + s_bAutoRun + " and tournament id " + s_iTournamentId);
                    return null;
                case "consumeAutoRunFlag":
                    bool autoRun = s_bAutoRun;
                    s_bAutoRun = false;
                    return autoRun;
                case "consumeAutoTournamentId":
                    int tournamentId = s_iTournamentId;
                    s_iTournamentId = 0;
                    return tournamentId;
                case "launchMarket":
                    Console.WriteLine("phone: open the market page of " + args[1]);
                    return null;
                case "launchAmazonMarket":
                    Console.WriteLine("phone: open the Amazon market page of " + args[1]);
                    return null;
                case "showAd":
                    Console.WriteLine("phone: show an ad");
                    return null;
                case "getFilePath":
                    string folder = Environment.GetEnvironmentVariable("ANDROID_FILES_DIR");
                    return Path.Combine(string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "AndroidUnityUtils") : folder, (string)args[1]);
                case "makeFilePath":
                    return Directory.CreateDirectory(Path.GetDirectoryName((string)args[0])).Exists ? 1 : 0;
                default:
                    throw new InvalidOperationException("no method " + methodName + " on " + className);
            }
        }
    }
}
