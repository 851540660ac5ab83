// Stand-ins for Unity Analytics and Android's Java bridge. Analytics prints each event with its
// values; the Java bridge is a device with no apps installed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Device.Print("[analytics] " + customEventName + string.Concat(eventData.Select(p => " " + p.Key + "=" + p.Value)));
		}
	}
}

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string what;
		public AndroidJavaObject(string what) { this.what = what; }

		public T Call<T>(string method, params object[] args)
		{
			Device.Print("[android] " + what + "." + method);
			object result = method == "size" ? 0 : (object)new AndroidJavaObject(method);
			return result is T t ? t : default(T);
		}

		public T Get<T>(string field) { return default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(field); }
	}
}
