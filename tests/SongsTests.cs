/*
 * Tests for loading the disco song list and note charts on a fresh "Disco" scene. Each test gets a
 * controller, a song database fed the shipped Songs asset, and a notes database. The tests check
 * the loaded rows, a convert-then-reload round trip, and edge cases: an unknown difficulty,
 * repeated loads, a start-time offset and a missing chart.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class SongsTests
{
    private DiscoGameController controller;
    private SongsDatabase songs;
    private DiscoSongNotesDatabase notes;

    // The scene as the example joins it, on the shipped data.
    public SongsTests()
    {
        // xUnit builds a new instance per test, so the scene, data path and PlayerPrefs are reset
        // before each test.
        TestScene.Load();
        controller = new GameObject("DiscoGameController").AddComponent<DiscoGameController>();
        controller.levelDiff = "Easy";
        controller.songIndex = 1;
        songs = new GameObject("SongsDatabase").AddComponent<SongsDatabase>();
        songs.songsAssetXml = Resources.Load("Songs", typeof(TextAsset)) as TextAsset;
        notes = new GameObject("DiscoSongNotesDatabase").AddComponent<DiscoSongNotesDatabase>();
    }

    [Fact]
    public void SongListLoadsTheLevelsSongs()
    {
        songs.Load("Easy");

        Assert.Equal(new[] { "Mirror Ball", "Night Fever Floor" }, songs.songsList.Select(s => s["name"]));
        Assert.Equal(new[] { "1", "2" }, songs.songsList.Select(s => s["index"]));
        Assert.Equal(new[] { "0", "3" }, songs.songsList.Select(s => s["starsRequired"]));
    }

    [Fact]
    public void SongNotesLoadFromTheControllersLevelAndSong()
    {
        // The chart comes from the controller's level and song index (Easy, 1), not from the name
        // passed here.
        notes.Load("Mirror Ball");

        Assert.Equal(new[] { "1", "2", "3", "4" }, notes.notesList.Select(n => n["noteIndex"]));
        Assert.Equal(new[] { "1.0000", "2.5000", "4.0000", "5.7500" }, notes.notesList.Select(n => n["time"]));
        Assert.Equal("2", notes.notesList[1]["type"]);
        Assert.Equal("1.0", notes.notesList[2]["duration"]);
        Assert.Equal("1", notes.notesList[3]["runway"]);
    }

    [Fact]
    public void ConverterWritesNotesThatLoadBackWithTheSameTimes()
    {
        string work = TestScene.DataDir();
        Directory.CreateDirectory(Path.Combine(work, "Resources", "Notes"));
        string cwd = Environment.CurrentDirectory;
        try
        {
            // The converter writes "converted_notes" relative to the working directory, so the
            // test points it at its own temp folder.
            Environment.CurrentDirectory = work;
            new GameObject("DiscoTransform").AddComponent<DiscoTransform>().notesAssetXml = Resources.Load("NotesData", typeof(TextAsset)) as TextAsset;
            // One frame is enough for the converter to write its output.
            UnityHost.RunFrame(1f / 60f);
            Assert.True(File.Exists("converted_notes"));

            XElement converted = XDocument.Load("converted_notes").Root;
            Assert.Equal("Chapters", converted.Name.LocalName);
            // The converter writes six decimals, and loading back reads four, so "1.250000"
            // becomes "1.2500".
            Assert.Equal(new[] { "1.250000", "3.000000", "4.500000" }, converted.Elements("Note").Select(n => n.Attribute("time").Value));

            // Hard2.xml matches the level "Hard" plus song index 2 set below, which is how the
            // loader finds this chart.
            File.Copy("converted_notes", Path.Combine(work, "Resources", "Notes", "Hard2.xml"));
        }
        finally
        {
            // Restored in finally so a failed assert does not leave later tests in the temp
            // folder.
            Environment.CurrentDirectory = cwd;
        }
        Application.dataPath = work;
        controller.levelDiff = "Hard";
        controller.songIndex = 2;
        notes.Load("Converted");

        Assert.Equal(new[] { "1.2500", "3.0000", "4.5000" }, notes.notesList.Select(n => n["time"]));
        Assert.Equal(new[] { "1", "2", "1" }, notes.notesList.Select(n => n["type"]));
    }

    [Fact]
    public void SongListRules_UnknownDifficultyAndSecondLoad()
    {
        // The unknown level leaves the list empty and logs a NullReferenceException instead of
        // throwing out of Load.
        string log = TestScene.Console(() => songs.Load("Nightmare"));
        Assert.Empty(songs.songsList);
        Assert.Contains("NullReferenceException", log);

        songs.Load("Easy");
        // A second load replaces the list rather than appending, so the count stays 2, not 4.
        songs.Load("Easy");
        Assert.Equal(2, songs.songsList.Count);

        songs.songsAssetXml = new TextAsset("<Songs><Easy><Song><name>A</name><index>1</index><starsRequired>0</starsRequired></Song></Easy>"
            + "<Hard><Song><name>B</name><index>1</index><starsRequired>5</starsRequired></Song></Hard></Songs>");
        songs.Load("Easy");
        songs.Load("Hard");
        Assert.Equal(new[] { "B" }, songs.songsList.Select(s => s["name"]));
    }

    [Fact]
    public void NotesRules_StartOffsetKeepsNumbering_MissingAssetLeavesListEmpty()
    {
        controller.timeOffsetForStartNotes = 2.5f;
        notes.Load("Mirror Ball");
        // With an offset of 2.5, the notes at 1.0 and 2.5 are dropped, and the kept notes keep
        // their original numbers 3 and 4.
        Assert.Equal(new[] { "3", "4" }, notes.notesList.Select(n => n["noteIndex"]));

        controller.songIndex = 9;
        // There is no Easy9 chart, so the list ends empty instead of keeping the previous notes.
        notes.Load("Missing");
        Assert.Empty(notes.notesList);
    }
}
