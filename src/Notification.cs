/*
 * Reaches a native Android push notification class through a single shared instance. GetInstance
 * creates that instance on first call and caches the current Unity activity in a static field.
 * setDebugLevel and requestPush each build a new native object around that activity, make one call
 * on it, then dispose it. The constructor is private, so the activity is always cached before
 * either method can run.
 */
using UnityEngine;

public class Notification 
{
	/// <summary>
	/// All three statics are filled together on the first GetInstance call and reused afterwards.
	/// </summary>
	private static Notification m_instance;
	private static AndroidJavaClass m_javaCls;
	private static AndroidJavaObject m_javaMainObj;

	private Notification ()
	{
	}
	
	public static Notification GetInstance ()
	{
		if (m_instance == null) {
			m_instance = new Notification ();
			m_javaCls = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			m_javaMainObj = m_javaCls.GetStatic<AndroidJavaObject>("currentActivity");
		}
		
		return m_instance;
			
	}
	
	/// <summary>
	/// Sets the debug level of the native push notification plugin.
	/// </summary>
	public void setDebugLevel (int p_level)
	{	
		// A fresh native object is made per call and disposed right after, so no native handle is
		// kept between calls.
		AndroidJavaObject javaClass = new AndroidJavaObject(
		                                                              "com.teldetra.tools.notifications.PushNotification", m_javaMainObj);
		
		javaClass.Call("setDebugLevel", p_level);			
		javaClass.Dispose();
	}
	
	
	/// <summary>
	/// Requests push notifications for this device. Does nothing in the editor.
	/// </summary>
	public void requestPush (string p_gameId)
	{
		Debug.Log("requestPush Called");
		
		string l_customField = string.Empty;
		
		// Different System as Editor
		if (Application.isEditor) 
		{
			// Returns before any Java interop is attempted.
			return;	
		}

		//Get current language of device
		string language = null;
		using (AndroidJavaClass cls = new AndroidJavaClass("java.util.Locale"))
		{
			using (AndroidJavaObject local = cls.CallStatic<AndroidJavaObject>("getDefault"))
			{
				language = local.Call<string>("getLanguage");
				if (language.CompareTo("zh") == 0)
				{
					language = language + "_" + local.Call<string>("getCountry");
				}
			}
		}
			
		AndroidJavaObject javaClass = new AndroidJavaObject("com.teldetra.tools.notifications.PushNotification", m_javaMainObj);

		// Sends the device's unique identifier, the given game id and the custom field, which is
		// empty here.
		javaClass.Call("requestPush", SystemInfo.deviceUniqueIdentifier, p_gameId, l_customField);	
		javaClass.Dispose();
	}
}
