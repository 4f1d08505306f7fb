/*
 * Keeps one persistent instance that serves tint colors split by gender, filled in the Inspector
 * or from an XML asset. LoadData counts the TintColor elements per gender, sizes both arrays to
 * fit, then fills them in document order. The lookup methods read those arrays and fall back to a
 * default or magenta tint instead of failing. Reset reruns the load whenever the component is
 * reset in the editor.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public class ColorDatabase : MonoBehaviour
{
    private static ColorDatabase instance;

    /// <summary>
    /// The instance. This is a singleton class
    /// </summary>
    public static ColorDatabase Instance
    {
        get
        {
            return instance;
        }
    }

    public TextAsset colorDataXml;

    [SerializeField]
    public TintColor[] maleColors;
    [SerializeField]
    public TintColor[] femaleColors;

    /// <summary>
    /// A second copy removes only this component and returns, so the first instance stays the one
    /// Instance reports, and that kept instance survives scene loads.
    /// </summary>
    private void Awake()
    {
        // Ensure singleton
        if (instance)
        {
            Destroy(this);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so three colors give an index of 0, 1 or
    /// 2. An empty array yields the gender's default tint, and any gender other than Male reads the
    /// female list.
    /// </summary>
    public TintColor GetRandom(GENDER gender)
    {
        if (gender == GENDER.Male)
        {
            if (maleColors.Length == 0)
                return TintColor.DefaultMaleTint;
            else
                return maleColors[UnityEngine.Random.Range(0, maleColors.Length)];
        }
        else
        {
            if (femaleColors.Length == 0)
                return TintColor.DefaultFemaleTint;
            else
                return femaleColors[UnityEngine.Random.Range(0, femaleColors.Length)];
        }
    }

    /// <summary>
    /// Out-of-range indexes return magenta rather than throwing; with three male colors, index 3
    /// and index -1 both give TintColor.Magenta.
    /// </summary>
    public TintColor GetColor(int index, GENDER gender)
    {
        if (gender == GENDER.Male)
        {
            if (index < 0 || index >= maleColors.Length)
                return TintColor.Magenta;
            else
                return maleColors[index];
        }
        else
        {
            if (index < 0 || index >= femaleColors.Length)
                return TintColor.Magenta;
            else
                return femaleColors[index];
        }
    }

    public TintColor GetColor(string name, GENDER gender)
    {
        if (gender == GENDER.Male)
        {
            return FindByName(name, maleColors);
        }
        else
        {
            return FindByName(name, femaleColors);
        }
    }

    /// <summary>
    /// Linear scan in which the first color whose name matches exactly wins; no match returns
    /// magenta.
    /// </summary>
    private TintColor FindByName(string name, TintColor[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i].name == name)
                return array[i];
        }

        return TintColor.Magenta;
    }

    public void LoadData()
    {
        if(colorDataXml == null)
        {
            return;
        }

        try
        {
            XDocument xmlDoc = XDocument.Parse(colorDataXml.text);
            if (!xmlDoc.Root.HasElements)
            {
                return;
            }
            // Both counts come first so each array is allocated at its final size. A gender value
            // that Enum.Parse can't read throws here, before the existing arrays are replaced, and
            // the catch logs it.
            int male_count = xmlDoc.Root
                                    .Elements("TintColor")
                                    .Count(x => (GENDER)Enum.Parse(typeof(GENDER), x.Attribute("gender").Value) == GENDER.Male);

            int female_count = xmlDoc.Root
                                    .Elements("TintColor")
                                    .Count(x => (GENDER)Enum.Parse(typeof(GENDER), x.Attribute("gender").Value) == GENDER.Female);

            maleColors = new TintColor[male_count];
            femaleColors = new TintColor[female_count];
            int male_index = 0;
            int female_index = 0;

            foreach (XElement colorEl in xmlDoc.Root.Elements("TintColor"))
            {
                TintColor item = new TintColor();
                string name = colorEl.Attribute("name").Value;
                GENDER gender = (GENDER)Enum.Parse(typeof(GENDER), colorEl.Attribute("gender").Value);

                item.name = name;
                item.mainColor = Utils.HexToColor(colorEl.Element("Main").Value);
                item.secondaryColor = Utils.HexToColor(colorEl.Element("Secondary").Value);

                if (gender == GENDER.Male)
                {
                    maleColors[male_index] = item;
                    male_index += 1;
                }
                else
                {
                    femaleColors[female_index] = item;
                    female_index += 1;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    void Reset()
    {
        // Load initial data once, after values are reset
        LoadData();
    }
}
