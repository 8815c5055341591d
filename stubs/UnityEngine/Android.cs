// Stand-in for the Android device (not Android itself): answers the advertising-id lookup that
// RALVENIXGameConstants.Ad_ID makes. The id is made once, kept in a file of persistentDataPath,
// and ad tracking is not limited.
using System;
using System.IO;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "AdvertisingIdClient$Info" && methodName == "getId") return (T)(object)AdvertisingId();
			if (className == "AdvertisingIdClient$Info" && methodName == "isLimitAdTrackingEnabled") return (T)(object)false;
			// Only the advertising-id calls are answered here. Any other class or method throws
			// NotSupportedException, while Unity's AndroidJavaObject would call the Java method
			// through JNI.
			throw new NotSupportedException(className + "." + methodName + " is not part of this device stand-in.");
		}

		static string AdvertisingId()
		{
			string path = Path.Combine(Application.persistentDataPath, "advertising-id");
			if (!File.Exists(path)) File.WriteAllText(path, Guid.NewGuid().ToString());
			return File.ReadAllText(path).Trim();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
			throw new NotSupportedException(className + "." + fieldName + " is not part of this device stand-in.");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "com.google.android.gms.ads.identifier.AdvertisingIdClient" && methodName == "getAdvertisingIdInfo")
				return (T)(object)new AndroidJavaObject("AdvertisingIdClient$Info");
			throw new NotSupportedException(className + "." + methodName + " is not part of this device stand-in.");
		}
	}
}
