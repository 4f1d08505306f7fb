/*
 * Loads the note chart for the current song from a Resources text asset into notesList, one string
 * dictionary per child of the root Chapters element. The resource path joins the game controller's
 * levelDiff and songIndex, so the controller is looked up before any path is built. Each entry
 * keeps its attributes as strings plus a one-based noteIndex, and notes at or before the
 * controller's start offset are dropped. A parse failure is logged and leaves the list holding the
 * notes read so far.
 */
using UnityEngine;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System;

public class DiscoSongNotesDatabase : SingletonMonoBehaviour<DiscoSongNotesDatabase>
{

    public System.Collections.Generic.List<Dictionary<string, string>> notesList = new List<Dictionary<string, string>>();
    public TextAsset notesAssetXml;
    public DiscoGameController controller;
    private int counter;

    // Use this for initialization
    void Start()
    {

    }

	/// <summary>
	/// The counter and list are reset first, so each call replaces the previous chart; a missing
	/// asset returns with the list empty.
	/// </summary>
	public void Load(string songToLoad) {
		if (!controller) {
			controller = SingletonMonoBehaviour<DiscoGameController>.Instance;
		}

		counter = 0;
        notesList.Clear();
        notesAssetXml = Resources.Load("Notes/" + controller.levelDiff + controller.songIndex, typeof(TextAsset)) as TextAsset;
        if (notesAssetXml == null)
            return;

        try
        {
            var xDoc = XDocument.Parse(notesAssetXml.text);

            // navigate through the document tree
            var chapterNode = xDoc.Element("Chapters");
            var chapterQuery =
                from chapters in chapterNode.Elements()
                select chapters;

            foreach (var chapter in chapterQuery)
            {
                counter++;
                Dictionary<string, string> tempDictionary = new Dictionary<string, string>();
                // A missing attribute makes Attribute return null, so reading Value throws, ends
                // the loop and goes to the catch.
                var type = chapter.Attribute("type").Value;
                var duration = chapter.Attribute("duration").Value;
                var runway = chapter.Attribute("runway").Value;
                // get current time in this level
                var time = chapter.Attribute("time").Value;
                // Also remove the 2 last digits of the time, because Unity interpretes them as floating numbers. hax.
                time = time.Replace(',', '.');
                // Example: "12,3400" becomes "12.3400" and then "12.34"; a time shorter than two
                // characters makes Substring throw.
                time = time.Substring(0, time.Length - 2);
                tempDictionary.Add("type", type);
                tempDictionary.Add("duration", duration);
                tempDictionary.Add("runway", runway);
                tempDictionary.Add("time", time);
                tempDictionary.Add("noteIndex", counter.ToString());
                // noteIndex counts every chapter, including those filtered out here, so with a
                // start offset of 2 and times 1.0 and 3.0 only the second note is kept, and it
                // carries noteIndex 2.
                if (float.Parse(time, System.Globalization.CultureInfo.InvariantCulture) > controller.timeOffsetForStartNotes) {
                    notesList.Add(tempDictionary);
                }
            }


        }
        catch (Exception e)
        {
            Debug.LogError(e, this);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
