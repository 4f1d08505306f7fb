/*
 * Loads a per-scene table of translated strings and picks fonts for the chosen languages. Awake
 * reads the stored language choices, falling back to the system language. It then loads the table
 * for the app language's culture from a JSON resource, and GetString and the static wrappers read
 * that table. The language setters only write preferences, so a new choice is used the next time
 * Awake reads them.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class Localizer : SingletonMonoBehaviour<Localizer>
{
    public Font enFont;
    public Font bgFont;
    public Font zhFont;
    public Font krFont;
    public Font jpFont;
    public Font itFont;
    public Font frFont;
    public Font deFont;
    public Font ruFont;

    /// <summary>
    /// Overwritten in Awake from PlayerPrefs before any lookup.
    /// </summary>
    private SystemLanguage appLanguage = SystemLanguage.English;
    private SystemLanguage secondaryLanguage = SystemLanguage.English;

    /// <summary>
    /// Starts empty so lookups return empty strings when no file loads.
    /// </summary>
    private Dictionary<string, string> languageData = new Dictionary<string, string>();

    public SystemLanguage AppLanguage { get { return appLanguage; } }
    public SystemLanguage SecondaryLanguage { get { return secondaryLanguage; } }

    private void Awake()
    {
        GetLanguage();
        LoadData();
    }

    /// <summary>
    /// Null, empty or unknown keys give an empty string rather than throwing.
    /// </summary>
    public string GetString(string key)
    {
        if (string.IsNullOrEmpty(key) || !languageData.ContainsKey(key))
            return string.Empty;
        return languageData[key];
    }

    /// <summary>
    /// string.Format throws if the entry references an argument index beyond args, for example
    /// "{1}" with a single argument.
    /// </summary>
    public string GetString(string key, params object[] args)
    {
        if (string.IsNullOrEmpty(key) || !languageData.ContainsKey(key))
            return string.Empty;
        return string.Format(languageData[key], args);
    }

    /// <summary>
    /// Only stores the choice; appLanguage and the loaded table stay as they are until GetLanguage
    /// and LoadData run again.
    /// </summary>
    public void SetAppLanguage(SystemLanguage lang)
    {
        PlayerPrefs.SetInt("SystemLanguage", (int)lang);
        PlayerPrefs.Save();
    }

    public void SetSecondaryLanguage(SystemLanguage lang)
    {
        PlayerPrefs.SetInt("SecondLanguage", (int)lang);
        PlayerPrefs.Save();
    }

    public Font GetAppFont()
    {
        return GetFontForLanguage(appLanguage);
    }

    public Font GetSecondaryFont()
    {
        return GetFontForLanguage(secondaryLanguage);
    }

    /// <summary>
    /// All three Chinese variants share one font, and languages with no font field, such as
    /// Spanish, get the English font.
    /// </summary>
    public Font GetFontForLanguage(SystemLanguage lang)
    {
        switch (lang)
        {
            case SystemLanguage.English: return enFont;
            case SystemLanguage.Bulgarian: return bgFont;
            case SystemLanguage.Chinese: return zhFont;
            case SystemLanguage.ChineseSimplified: return zhFont;
            case SystemLanguage.ChineseTraditional: return zhFont;
            case SystemLanguage.Korean: return krFont;
            case SystemLanguage.Japanese: return jpFont;
            case SystemLanguage.Italian: return itFont;
            case SystemLanguage.French: return frFont;
            case SystemLanguage.German: return deFont;
            case SystemLanguage.Russian: return ruFont;
            default: return enFont;
        }
    }

    /// <summary>
    /// The order is fixed, with the app font first and the secondary font second, matching
    /// GetActiveLanguages.
    /// </summary>
    public Font[] GetActiveFonts()
    {
        return new Font[] { GetAppFont(), GetSecondaryFont() };
    }

    public SystemLanguage[] GetActiveLanguages()
    {
        return new SystemLanguage[] { appLanguage, secondaryLanguage };
    }

	/// <summary>
	/// The resource is Languages/&lt;scene name&gt;/&lt;culture&gt;; for French in a scene named
	/// Menu that is Languages/Menu/fr-FR. A missing file leaves the previous table in place.
	/// </summary>
	public void LoadData()
	{
		// Application.loadedLevelName ties each table to the active scene, so every scene needs
		// its own language files.
		string path = string.Format("Languages/{0}/{1}", Application.loadedLevelName, GetCultureName(AppLanguage));

        TextAsset txtAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));

		if (txtAsset == null) 
		{
			Debug.Log ("Localization file for: " + Application.loadedLevelName + " does not exist!");
			return;
		}

        // The JSON must be one flat object mapping string keys to string values; DeserializeObject
        // replaces the whole table.
        languageData = JsonConvert.DeserializeObject<Dictionary<string, string>>(txtAsset.text);
        // Dropping the reference lets UnloadUnusedAssets release the text asset.
        txtAsset = null;
        Resources.UnloadUnusedAssets();
	}

    private void GetLanguage()
    {
        // Both languages default to the device language when no preference is stored.
        appLanguage = (SystemLanguage)PlayerPrefs.GetInt("SystemLanguage", (int)Application.systemLanguage);
        secondaryLanguage = (SystemLanguage)PlayerPrefs.GetInt("SecondLanguage", (int)Application.systemLanguage);
    }

    /// <summary>
    /// Static shortcuts that forward to the singleton instance.
    /// </summary>
    public static Font GetAppFontS()
    {
        return SingletonMonoBehaviour<Localizer>.Instance.GetAppFont();
    }

    public static Font GetSecondaryFontS()
    {
        return SingletonMonoBehaviour<Localizer>.Instance.GetSecondaryFont();
    }

    public static string GetStringS(string key)
    {
        return SingletonMonoBehaviour<Localizer>.Instance.GetString(key);
    }

    public static string GetStringS(string key, params object[] args)
    {
        return SingletonMonoBehaviour<Localizer>.Instance.GetString(key, args);
    }

    /// <summary>
    /// Languages without a case, or whose case only breaks, fall back to en-US. For example, Polish
    /// gives en-US, and all three Chinese variants give zh-CHS.
    /// </summary>
    public static string GetCultureName(SystemLanguage language)
    {
        switch (language)
        {
            case SystemLanguage.Afrikaans:
                break;
            case SystemLanguage.Arabic:
                break;
            case SystemLanguage.Basque:
                break;
            case SystemLanguage.Belarusian:
                break;

            case SystemLanguage.Bulgarian:
                return "bg-BG";

            case SystemLanguage.Catalan:
                break;
            case SystemLanguage.Chinese:
                return "zh-CHS";

            case SystemLanguage.ChineseSimplified:
                return "zh-CHS";

            case SystemLanguage.ChineseTraditional:
                return "zh-CHS";

            case SystemLanguage.Czech:
                break;
            case SystemLanguage.Danish:
                break;
            case SystemLanguage.Dutch:
                break;

            case SystemLanguage.English:
                return "en-US";

            case SystemLanguage.Estonian:
                break;
            case SystemLanguage.Faroese:
                break;
            case SystemLanguage.Finnish:
                break;

            case SystemLanguage.French:
                return "fr-FR";

            case SystemLanguage.German:
                return "de-DE";

            case SystemLanguage.Greek:
                break;
            case SystemLanguage.Hebrew:
                break;
            case SystemLanguage.Hungarian:
                break;
            case SystemLanguage.Icelandic:
                break;
            case SystemLanguage.Indonesian:
                break;

            case SystemLanguage.Italian:
                return "it-IT";

            case SystemLanguage.Japanese:
                return "ja-JP";

            case SystemLanguage.Korean:
                return "ko-KR";

            case SystemLanguage.Latvian:
                break;
            case SystemLanguage.Lithuanian:
                break;
            case SystemLanguage.Norwegian:
                break;
            case SystemLanguage.Polish:
                break;

            case SystemLanguage.Portuguese:
                return "pt-BR";
            
            case SystemLanguage.Romanian:
                break;

            case SystemLanguage.Russian:
                return "ru-RU";

            case SystemLanguage.SerboCroatian:
                break;
            case SystemLanguage.Slovak:
                break;
            case SystemLanguage.Slovenian:
                break;

            case SystemLanguage.Spanish:
                return "es-ES";

            case SystemLanguage.Swedish:
                break;
            case SystemLanguage.Thai:
                break;
            case SystemLanguage.Turkish:
                return "tr-TR";

            case SystemLanguage.Ukrainian:
                break;
            case SystemLanguage.Vietnamese:
                break;
            case SystemLanguage.Unknown:
                break;
            default:
                break;
        }
        return "en-US";
    }
}
