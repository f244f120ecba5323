using UnityEngine;

/// <summary>
/// Strings, fonts and resources of the device's language, as LocalizationManager serves them.
/// </summary>
public interface ILocalizedResource
{
	Font getFont(string p_font);
	T LoadResource<T>(string p_path) where T : UnityEngine.Object;
	string GetString(int p_stringIdx);
	string encode(string p_str);
	string GetLanguage();
}
