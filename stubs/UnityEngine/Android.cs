// Stand-in for the Unity engine's Android bridge: a plain phone that answers the activity's package name and the locale, and prints any other call.
using System;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_className;

        public AndroidJavaObject(string p_className, params object[] p_args)
        {
            m_className = p_className;
        }

        private object Answer(string p_member, object[] p_args, Type p_type)
        {
            switch (m_className + "." + p_member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.getPackageName":
                    return Assembly.GetEntryAssembly().GetName().Name;
                case "java.util.Locale.getDefault":
                    return new AndroidJavaObject("java.util.Locale");
                case "java.util.Locale.getLanguage":
                    return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                case "java.util.Locale.getCountry":
                    return CultureInfo.CurrentCulture.Name.Contains("-") ? new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName : string.Empty;
            }
            Console.WriteLine("android " + m_className + "." + p_member + "(" + string.Join(", ", p_args) + ")");
            return p_type != null && p_type.IsValueType ? Activator.CreateInstance(p_type) : null;
        }

        public T Call<T>(string p_method, params object[] p_args)
        {
            return (T)Answer(p_method, p_args, typeof(T));
        }

        public void Call(string p_method, params object[] p_args)
        {
            Answer(p_method, p_args, null);
        }

        public T CallStatic<T>(string p_method, params object[] p_args)
        {
            return (T)Answer(p_method, p_args, typeof(T));
        }

        public T GetStatic<T>(string p_field)
        {
            return (T)Answer(p_field, new object[0], typeof(T));
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string p_className) : base(p_className)
        {
        }
    }
}
