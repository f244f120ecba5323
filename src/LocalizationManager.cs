/*
 * Lazily creates one platform localization object, found by type name and attached as a component
 * under a persistent object, and forwards font, resource, string, encoding and language requests
 * to it.
 */
using UnityEngine;

/// <summary>
/// Class to manage game's localization.
/// </summary>
public class LocalizationManager
{
	#region SINGLETON STUFF.
	private static ILocalizedResource m_impl = null;
	public static ILocalizedResource GetInstance()
	{
		if (m_impl == null)
		{
			Debug.Log("is called");
			// Instantiate concrete implementation for platform.
			System.Type implType = System.Type.GetType("_ILocalizedResource_Impl");
			if (implType != null)
			{
                GameObject locObject = new GameObject("Localization Manager");
                // The as-cast gives null if the component does not implement ILocalizedResource;
                // m_impl then stays null, and every later call creates another such object.
                m_impl = locObject.AddComponent(implType) as ILocalizedResource;

                GameObject persistentGameObject = GameObject.Find("_Game");
                if (persistentGameObject == null)
                {
                    persistentGameObject = new GameObject("_Game");
                }
                locObject.transform.parent = persistentGameObject.transform;
                GameObject.DontDestroyOnLoad(locObject);
			}
		}
		return m_impl;
	}

    public Font getFont(string p_font)
    {
        // The instance methods read m_impl but never create it, so they return null or an empty
        // string until GetInstance has succeeded.
        if (m_impl == null)
            return null;

        return m_impl.getFont(p_font);
    }

    public T LoadResource<T>(string p_path) where T : UnityEngine.Object
    {
        if (m_impl == null)
            return null;

        return m_impl.LoadResource<T>(p_path);
    }

    public string GetString(int p_string)
    {
        if (m_impl == null)
            return string.Empty;

        return m_impl.GetString(p_string);
    }

    public string encode(string p_string)
    {
        if (m_impl == null)
            return string.Empty;

        return m_impl.encode(p_string);
    }

    public string GetLanguage()
    {
        if (m_impl == null)
            return string.Empty;

        return m_impl.GetLanguage();
    }

    #endregion
}
