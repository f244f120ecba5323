/// <summary>
/// Game-wide values and services.
/// </summary>
public static class Game
{
	public static bool IS_RELEASED = false;

	private static LocalizationManager m_localizationManager = null;

	/// <summary>
	/// Makes the localization implementation first, so the manager's wrappers have one to call.
	/// </summary>
	public static LocalizationManager GetLocalizationManager()
	{
		LocalizationManager.GetInstance();
		if (m_localizationManager == null)
			m_localizationManager = new LocalizationManager();
		return m_localizationManager;
	}
}
