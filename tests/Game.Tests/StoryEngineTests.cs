/*
 * Tests the story engine apart from the scenes. StoryPicker.ReadStory builds a shapeHandler from
 * JSON, job walks it on a timer, and the parse helpers turn JSON into shapes and addables. Read
 * points Resources.Root at a temporary folder holding Text/story.json and puts the old root back
 * in finally. Scene and Story build minimal JSON for it. The assembly attribute runs all test
 * classes one at a time; they share static state such as Resources.Root, PlayerPrefs and
 * StandIn.Errors.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StoryEngineTests : GameTest
{
	[Fact]
	public void IntroStoryIsWalkedStepByStepOnTheTimerToItsDecision()
	{
		new GameObject("StartGame").AddComponent<StartGame>();
		shapeHandler story = StoryPicker.getInstance().ReadStory("introTextFinal1", 0, 0, "native");
		Assert.IsType<RectSceneShape>(story.getCurrentShape());

		var seen = new List<APShapeElement>();
		// The callback runs while the test thread sleeps, so the list is locked around each add.
		// Polling lasts at most 100 × 100 ms before the checks.
		new job(story, 0, s => { lock (seen) seen.Add(s.getCurrentShape()); }, true, 0, new Dictionary<string, float>());
		for (int i = 0; i < 100 && !seen.Any(s => s is Decision); i++) System.Threading.Thread.Sleep(100);

		// The walk reports four dialogues by spot id and then the decision, five shapes in all.
		Assert.Equal(new[] { "s4_msg", "s6_msg", "s7_msg", "s4_msg" }, seen.OfType<Dialogue>().Select(d => d.getSpotId()));
		Assert.IsType<Decision>(seen.Last());
		Assert.Equal(5, seen.Count);
	}

	static shapeHandler Read(string json)
	{
		string root = Resources.Root;
		Resources.Root = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Path.Combine(Resources.Root, "Text"));
		File.WriteAllText(Path.Combine(Resources.Root, "Text", "story.json"), json);
		try { return StoryPicker.getInstance().ReadStory("story", 0, 0, "native"); }
		finally { Resources.Root = root; }
	}

	static string Scene(int id, int next)
	{
		// Builds a scene whose out connector names the id of the next scene. In these facts, -1
		// links to no scene.
		return "{\"type\":\"Scene\",\"id\":" + id + ",\"OutConnector\":{\"ConnectedInConnectorID\":" + next + "},\"Addables\":[]}";
	}

	static string Story(params string[] objects)
	{
		return "{\"Stories\":[{\"subStories\":[{\"objects\":[" + string.Join(",", objects) + "]}]}]}";
	}

	[Fact]
	public void AStoryNeedsExactlyOneRootScene()
	{
		// The root is the one scene with no input: with 1 linked to 2, it is scene 1. Two scenes
		// with no input, or a cycle between 1 and 2, give a null shape and an error. An object of
		// unknown type does not change which scene is the root.
		Assert.Equal(1, Read(Story(Scene(1, 2), Scene(2, -1))).getCurrentShape().GetId());

		Assert.Null(Read(Story(Scene(1, -1), Scene(2, -1))).getCurrentShape());
		Assert.Contains("Multiple root scenes : Multiple scenes with no input", StandIn.Errors);

		Assert.Null(Read(Story(Scene(1, 2), Scene(2, 1))).getCurrentShape());
		Assert.Contains("Root scene not found : All scenes have input", StandIn.Errors);

		Assert.Equal(1, Read(Story(Scene(1, 2), Scene(2, -1), "{\"type\":\"unknown\"}")).getCurrentShape().GetId());
	}

	[Fact]
	public void UnknownTypesParseToNullAndMissingKeysReadAsZero()
	{
		StoryPicker picker = StoryPicker.getInstance();
		// An unknown type parses to null, and in an addables list the null keeps its index. The
		// Timer still reads id 1.
		Assert.Null(picker.ParseShapeElement("unknown", new JSONClass()));
		ArrayList addables = picker.ParseAddablesClasses(JSON.Parse("[{\"type\":\"unknown\"},{\"type\":\"Timer\"}]").AsArray);
		Assert.Null(addables[0]);
		Assert.Equal(1, ((Timer)addables[1]).GetId());

		var scene = (RectSceneShape)picker.ParseShapeElement("Scene", JSON.Parse("{\"id\":3}").AsObject);
		// Keys missing from the JSON read as 0 for time and for the connector, and as null for the
		// text.
		Assert.Equal(0, scene.GetTime());
		Assert.Equal(0, scene.getOutConnector().GetConnectedInConnectorID());
		Assert.Null(scene.GetText());
	}
}
