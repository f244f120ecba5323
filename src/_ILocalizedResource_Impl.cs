/*
 * Implements ILocalizedResource. It picks a language from the device locale and loads strings,
 * fonts and other assets from per-language folders under localization/ in Resources; fonts and
 * assets fall back to en/. getFont, LoadResource, GetString and GetLanguage call init, which
 * resolves the language once. Strings come from a per-language strings asset whose entries are
 * separated by character code 1, looked up with the index constants below. encode remaps
 * characters through a per-language charmap asset.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class _ILocalizedResource_Impl : MonoBehaviour, ILocalizedResource
{
	public const string RESOURCE_PATH = "localization/";
	// string idx
	public const int msg_finalscore				=0;
	public const int msg_feedback				=1;
	public const int more_apps					=2;
	public const int TTL_FREEAPP				=3;
	public const int TXT_FREEAPP				=4;
	public const int TTL_RATE					=5;
	public const int TXT_RATE					=6;
	public const int TXT_OTHERS					=7;
	public const int ACHIEVEMENT_UNLOCK			=8;
	public const int ACHIEVEMENT_0				=9;
	public const int ACHIEVEMENT_1				=10;
	public const int ACHIEVEMENT_2				=11;
	public const int ACHIEVEMENT_3				=12;
	public const int ACHIEVEMENT_4				=13;
	public const int ACHIEVEMENT_5				=14;
	public const int ACHIEVEMENT_6				=15;
	public const int ACHIEVEMENT_7				=16;
	public const int ACHIEVEMENT_8				=17;
	public const int ACHIEVEMENT_9				=18;
	public const int ACHIEVEMENT_DESC_0			=19;
	public const int ACHIEVEMENT_DESC_1			=20;
	public const int ACHIEVEMENT_DESC_2			=21;
	public const int ACHIEVEMENT_DESC_3			=22;
	public const int ACHIEVEMENT_DESC_4			=23;
	public const int ACHIEVEMENT_DESC_5			=24;
	public const int ACHIEVEMENT_DESC_6			=25;
	public const int ACHIEVEMENT_DESC_7			=26;
	public const int ACHIEVEMENT_DESC_8			=27;
	public const int ACHIEVEMENT_DESC_9			=28;

	// foreign languages
	public enum Languages
	{
		EN=0,	AR,		ZH_CN,	ZH_TW,	ZH,
		CS,		DA,		NL,		FI,		FR,		DE,
		EL,		IW,		HE,		HI,		IN,		IT,
		JA,		KO,		MS,		NB,		NO,		PL,
		PT,		RU,		ES,		SV,		TL,		TH,
		TR,
	};
	/// <summary>
	/// Starts as EN (value 0) until init runs; encode reads it without calling init.
	/// </summary>
	private Languages m_curLang;
	private bool m_hasInit = false;

	void SetLanguage()
	{
		if( Application.isEditor )
		{
			// The editor always uses English, whatever the host locale.
			m_curLang = (Languages)Enum.Parse(typeof(Languages), "EN");	
		}
		else
		{
			string lang = null;

			using( AndroidJavaClass cls_Locale = new AndroidJavaClass( "java.util.Locale" ) )
			{
				using( AndroidJavaObject obj_Locale = cls_Locale.CallStatic<AndroidJavaObject>( "getDefault" ) )
				{
					lang = obj_Locale.Call<string>( "getLanguage" );
					// Only Chinese gets its country appended, so "zh" with "TW" becomes "zh_TW"
					// and then ZH_TW. Other languages use the bare code, such as "fr" to FR.
					if( 0 == lang.CompareTo( "zh" ) )
						lang += "_" + obj_Locale.Call<string>( "getCountry" );
				}
			}

			try
			{
				m_curLang = (Languages)Enum.Parse(typeof(Languages), lang.ToUpper());		
			}
			catch
			{
				// Enum.Parse throws for a code with no matching member, so unknown locales fall
				// back to EN.
				m_curLang = (Languages)Enum.Parse(typeof(Languages), "EN");		
			}
		}//end of if( Application.isEditor )
	}//end of SetLanguage()

	void init()
	{
		if( m_hasInit )
			return;

		SetLanguage();

		m_hasInit = true;
	}//end of init()

	public string encode( string p_str )
	{
		// Folder names come from the enum name, for example "localization/FR/charmap". With no
		// charmap for the language, the input is returned unchanged.
		TextAsset charmapFile = Resources.Load( RESOURCE_PATH + m_curLang + "/charmap" ) as TextAsset;
		if( charmapFile == null ) return p_str;

		Dictionary<int, int>charMap = new Dictionary<int, int>();

		// Each comma-separated value is a character code mapped to its position. The last element
		// is skipped, which drops the empty piece after a trailing comma: "65,66," gives {65:0,
		// 66:1}, so "BA" becomes the characters with codes 1 and 0. A character missing from the
		// map throws KeyNotFoundException.
		string[] arr = charmapFile.text.Split( new char[]{','} );
		for( int i=0; i<(arr.Length-1); ++i )
			charMap[int.Parse( arr[i] )] = i;		
		
		string str = String.Empty;
		char[] chars = p_str.ToCharArray();
		foreach( char ch in chars )
			str += char.ConvertFromUtf32( charMap[ Convert.ToInt32(ch) ] );

		return str;
	}

	public Font getFont( string p_font )
	{
		init();

		UnityEngine.Object rcObj = null;
		Font rcFont = null;

		// Tries the current language first, then en/; returns null if neither has the font.
		rcObj  = Resources.Load (RESOURCE_PATH + m_curLang + "/Fonts/"+p_font, typeof(Font));
		rcFont =  rcObj as Font;

		if( rcFont != null )
			return rcFont;			

		rcObj = Resources.Load (RESOURCE_PATH + "en/Fonts/"+p_font, typeof(Font));
		rcFont =  rcObj as Font;

		if( rcFont != null )
			return rcFont;			

		return rcFont;
	}//end of getFont()

	public T LoadResource<T>( string p_path ) where T : UnityEngine.Object
	{
		init();

		// Tries the current language's folder first, then en/.
		T rc = Resources.Load (RESOURCE_PATH + m_curLang + "/" + p_path, typeof(T)) as T;

		if( rc != null )
			return rc;

		return Resources.Load (RESOURCE_PATH + "en/" + p_path, typeof(T)) as T;
	}//end of LoadResource()

	public string GetString( int p_stringIdx )
	{
		init();

		// The asset is reloaded and scanned on every call, with no fallback to en/; a missing
		// asset throws NullReferenceException.
		TextAsset stringsFile = Resources.Load( RESOURCE_PATH + m_curLang + "/strings" ) as TextAsset;
		MemoryStream stream = new MemoryStream( stringsFile.bytes );
		StreamReader reader = new StreamReader( stream );

		int idx = 0;
		string str = String.Empty;
		// Characters accumulate until a code-1 separator. If the separator count so far equals the
		// index, that text is returned; otherwise it is cleared. For "Hi", code 1, "Bye", code 1
		// with index 1, "Hi" is discarded and "Bye" is returned. An entry with no closing
		// separator is never returned.
		while( !reader.EndOfStream )
		{
			int ch = reader.Read();
			if( ch != 1 )
				str += char.ConvertFromUtf32( ch );
			else if( idx != p_stringIdx )
			{
				str = String.Empty;
				++idx;
			}
			else
				return str;
		}

		return "!string-not-found";
	}//end of GetString()

	public string GetLanguage()
	{
		init();

		// Returns the enum name, such as "ZH_CN" or "EN".
		return String.Empty + m_curLang;
	}//end of GetLanguage()
}
