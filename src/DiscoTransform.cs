using UnityEngine;
using System.Xml.Linq;
using System.Linq;
using System;

/// <summary>
/// Converts notes stored as NotesData child elements into the Chapters/Note attribute layout that
/// DiscoSongNotesDatabase reads.
/// </summary>
public class DiscoTransform : MonoBehaviour
{
    public TextAsset notesAssetXml;

    // Use this for initialization
    void Start()
    {
        Load();
    }

    /// <summary>
    /// Runs on every Start when an asset is assigned. Any missing type, duration, runway or time
    /// element throws before Save, so no file is written.
    /// </summary>
    public void Load()
    {
        
        if (notesAssetXml == null)
            return;

        try
        {
            var xDoc = XDocument.Parse(notesAssetXml.text);

            // navigate through the document tree
            var chapterNode = xDoc.Root.Element("NotesData");
            var chapterQuery =
                from chapters in chapterNode.Elements()
                select chapters;

            XDocument xmlNew = new XDocument();
            XElement chapterElementNew = new XElement("Chapters");
            xmlNew.Add(chapterElementNew);
            
            foreach (var chapter in chapterQuery)
            {

                XElement currentNote = new XElement("Note");

                // get current type for this level
                var type = chapter.Element("type");
                XAttribute newType = new XAttribute("type", type.Value);

                // get current durtion for this level
                var duration = chapter.Element("duration");
                XAttribute newDuration = new XAttribute("duration", duration.Value);

                // get current runway for this level
                var runway = chapter.Element("runway");
                XAttribute newRunway = new XAttribute("runway", runway.Value);

                //get time for this level

                var time = chapter.Element("time");
                // The loader strips the last two characters of time, so this suffix and that
                // Substring must change together.
                XAttribute newTime = new XAttribute("time", (time.Value+"00"));

                // Now add those values to teh new node
                currentNote.Add(newType, newDuration, newRunway, newTime);

                chapterElementNew.Add(currentNote);

            }
            // The relative path resolves against the process working directory.
            xmlNew.Save("converted_notes");

        }
        catch (Exception e)
        {
            Debug.Log(e, this);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
