/*
 * Parses the songs XML asset into songsList, one string dictionary per song, for the section named
 * by the caller. Each song needs name, index and starsRequired child elements. A missing element
 * or section throws, which is logged and leaves only the songs read so far.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System;
public class SongsDatabase : SingletonMonoBehaviour<SongsDatabase>
{
    public TextAsset songsAssetXml;

    public List<Dictionary<string, string>> songsList = new List<Dictionary<string, string>>();

    /// <summary>
    /// Replaces songsList with the songs listed under the root child named levelDiff.
    /// </summary>
    public void Load(string levelDiff)
    {
        // The list is cleared before parsing, so a failed load never leaves songs from an earlier
        // section.
        songsList.Clear();
        try
        {
            var xDoc = XDocument.Parse(songsAssetXml.text);

            // navigate through the document tree
            var chapterNode = xDoc.Root.Element(levelDiff);
            // Elements() yields every child whatever its tag, so each child of the section is read
            // as a song.
            var chapterQuery =
                from chapters in chapterNode.Elements()
                select chapters;

            foreach (var chapter in chapterQuery)
            {
                Dictionary<string, string> tempDictionary = new Dictionary<string, string>();
                var name = chapter.Element("name").Value;
                var index = chapter.Element("index").Value;
                var starsRequired = chapter.Element("starsRequired").Value;
                tempDictionary.Add("name", name);
                tempDictionary.Add("index", index);
                tempDictionary.Add("starsRequired", starsRequired);
                songsList.Add(tempDictionary);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e, this);
        }
    }
}
