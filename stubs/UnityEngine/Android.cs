// Stand-in for the Android side: AndroidJavaClass/AndroidJavaObject, and the game's activity (the
// app's Java half) answering the calls that Platform makes. Billing answers unpaid and never reports
// a purchase; a rewarded video is ready and reports completion; interstitials close at once and
// report it; server time is the clock in seconds; analytics events and toasts are printed; other
// calls keep or return plain state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public virtual void Call(string methodName, params object[] args) { Debug.Log("[Android] " + className + "." + methodName); }
        public virtual T Call<T>(string methodName, params object[] args) { return default(T); }
        public virtual T GetStatic<T>(string fieldName) { return default(T); }
        public virtual void CallStatic(string methodName, params object[] args) { }
        public virtual T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public override T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity" && typeof(T).IsAssignableFrom(typeof(AndroidActivity))) return (T)(object)new AndroidActivity();
            return default(T);
        }
    }

    /// <summary>The game's activity. Its replies reach the game as the engine's UnitySendMessage would:
    /// a message to the object named "Platform".</summary>
    public class AndroidActivity : AndroidJavaObject
    {
        /// <summary>Server clock in seconds; a host may move it.</summary>
        public static Func<long> Clock = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        private static readonly Dictionary<string, object> state = new Dictionary<string, object>();

        public AndroidActivity() : base("com.unity3d.player.UnityPlayerActivity") { }

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null) target.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
        }

        public override void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "internalCreateBilling":
                    state["skus"] = args[0];
                    break;
                case "internalBilling":
                    Debug.Log("[Android] billing is not available: " + args[0] + " was not bought");
                    break;
                case "ShowBoard":
                    UnitySendMessage("Platform", "HideFullScreenSmallFromAndroid", string.Empty);
                    break;
                case "ShowAdmobs":
                    UnitySendMessage("Platform", "HideAdmobFullScreenSmallFromAndroid", string.Empty);
                    break;
                case "ShowRewardVideoUnityAds":
                    UnitySendMessage("Platform", "UnityAdsCallBack", "completed");
                    break;
                case "setAdsFree":
                    state["adsFree"] = args[0];
                    break;
                case "setNotificationStatus":
                    state["notification"] = args[0];
                    break;
                case "flurryLogEvent":
                case "flurryLogEventMap":
                    Debug.Log("[Analytics] " + string.Join(" | ", Array.ConvertAll(args, a => Convert.ToString(a))));
                    break;
                case "showToastLong":
                case "showToastShort":
                    Debug.Log("[Toast] " + args[0]);
                    break;
                default:
                    Debug.Log("[Android] " + methodName + (args.Length > 0 ? " " + string.Join(", ", args) : string.Empty));
                    break;
            }
        }

        public override T Call<T>(string methodName, params object[] args)
        {
            object value;
            switch (methodName)
            {
                case "internalGetServerTime": value = Clock(); break;
                case "internalIsAdsFree": value = state.TryGetValue("adsFree", out object free) && (bool)free; break;
                case "isNotificationOn": value = !state.TryGetValue("notification", out object on) || (bool)on; break;
                case "internalIsFulScreenSmallReady":
                case "IsUnityAdsReady":
                case "CheckNetworkAccess": value = true; break;
                case "internalIsFullScreenSmallShowing": value = false; break;
                case "internalGetTimeLeft": value = -1L; break;
                case "getPhoneMemory": value = 2048L; break;
                case "getAPILevel": value = 21; break;
                case "getModel": value = "Desktop"; break;
                default: value = default(T); break;
            }
            return (T)value;
        }

        /// <summary>Clears the kept state, for a host between tests.</summary>
        public static void Reset() { state.Clear(); }
    }
}
