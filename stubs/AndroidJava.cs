// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): calls go to C# stand-ins of the Java side (not Unity)
using System;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        object target;
        internal AndroidJavaObject(object target) { this.target = target; }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)Convert.ChangeType(Invoke(methodName, args), typeof(T), CultureInfo.InvariantCulture);

        // The Java method of that name on the target; flurry analytics events are only logged.
        object Invoke(string name, object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(name);
            if (m == null && name.StartsWith("flurryEvent_"))
            {
                Debug.Log("flurry: " + name.Substring(12) + " " + string.Join(",", args));
                return null;
            }
            ParameterInfo[] ps = m.GetParameters();
            var a = new object[ps.Length];
            for (int i = 0; i < a.Length; i++)
                a[i] = Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
            return m.Invoke(target, a);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject(new UnityPlayerActivity());
        string className;
        public AndroidJavaClass(string className) : base(null) { this.className = className; }

        public T GetStatic<T>(string fieldName) =>
            className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)(object)activity : default;
    }
}
