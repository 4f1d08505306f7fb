/*
 * UI text that, on start, takes the app font from the Localizer and its string from its key and
 * arguments.
 */
using UnityEngine.UI;

public class LocalizedText : Text
{
    public string localizationKey;
    public string[] localizationArgs;

    protected override void Start()
    {
        base.Start();

        font = SingletonMonoBehaviour<Localizer>.Instance.GetAppFont();
        // A string array passes straight through as the params array, giving one format argument
        // per element.
        UpdateText(localizationArgs);
    }

    public void UpdateText(params object[] args)
    {
        text = SingletonMonoBehaviour<Localizer>.Instance.GetString(localizationKey, args);
    }
}
