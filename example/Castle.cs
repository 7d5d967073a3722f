// The start (the host's part): builds the castle's scene in code, as Unity would load it, and runs one frame of 0.5 s for each line of standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Castle
{
	/// <summary>
	/// Clears Engine.objects first, so each call starts from an empty scene, then returns every
	/// created object keyed by its name. ToDictionary throws on a repeated name, so every name
	/// here, each LayersSet value included, must stay distinct.
	/// </summary>
	public static Dictionary<string, GameObject> Load()
	{
		Engine.objects.Clear();
		Light sun = new GameObject("Sun").AddComponent<Light>();
		Terrain terrain = new GameObject("Terrain").AddComponent<Terrain>();
		terrain.enabled = false;
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<SSAOEffect>();
		// No Camera is added in this file; any camera this object has comes from RequireComponent
		// attributes, which AddComponent resolves before creating the component. Awake runs inside
		// AddComponent, before the fields below are set, so only Start, on the first frame, sees
		// them.
		CsLayersSet layers = camera.AddComponent<CsLayersSet>();
		layers.sun = sun;
		layers.terrainToActivate = terrain;
		// Each set is a single bit, so each one selects one layer; 16, for instance, is layer 4.
		layers.outsideCastleSet = 1;
		layers.insideCustleFirstPartSet = 2;
		layers.insideCustleSecondPartSet = 4;
		layers.custleRoofSet = 8;
		layers.apartmentsSet = 16;
		layers.afterBrigeSet = 32;
		layers.towersSet = 64;
		layers.layersSettings = new[] { new CsLayersSet.LayersDistance { name = "Details", layer = 8, distance = 60 } };
		new GameObject("Cheap Camera").AddComponent<CsRendererLighter>();
		// One trigger object per LayersSet value, named after that value, which is how Main and
		// the tests reach it by a single word.
		foreach (CsLayersSet.LayersSet set in Enum.GetValues(typeof(CsLayersSet.LayersSet)))
			new GameObject(set.ToString()).AddComponent<CsLayerSwitch>().layersON = set;
		CsLightParameters hall = Lamp("Hall Lamp", 2);
		CsLightParameters tower = Lamp("Tower Lamp", 3);
		// Only the hall lamp starts lit.
		tower.GetComponent<Light>().enabled = false;
		Switch("HALL_LIGHTS", hall, tower);
		Switch("TOWER_LIGHTS", tower, hall);
		new GameObject("Player").AddComponent<Collider>();
		return Engine.objects.ToDictionary(o => o.name);
	}

	static CsLightParameters Lamp(string name, float intensity)
	{
		GameObject lamp = new GameObject(name);
		// The Light exists before CsLightParameters is created and awakened.
		lamp.AddComponent<Light>().intensity = intensity;
		return lamp.AddComponent<CsLightParameters>();
	}

	static void Switch(string name, CsLightParameters on, CsLightParameters off)
	{
		CsLightSwitch lightSwitch = new GameObject(name).AddComponent<CsLightSwitch>();
		lightSwitch.lightON = new[] { on };
		lightSwitch.lightOFF = new[] { off };
	}

	static void Main()
	{
		Dictionary<string, GameObject> scene = Load();
		Collider player = scene["Player"].GetComponent<Collider>();
		string line;
		// Stops at end of input or once Application.Quit has been called. The check comes before
		// reading, so the frame that handles Escape is the last one.
		for (int frame = 1; !Application.quitRequested && (line = Console.ReadLine()) != null; frame++)
		{
			Console.WriteLine($"frame {frame}: {line}");
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Each word that names a scene object sends it OnTriggerEnter with the player before
			// the frame runs; a line "HALL_LIGHTS C" fires that switch and then runs a frame with
			// C pressed.
			foreach (string word in words)
				if (scene.TryGetValue(word, out GameObject trigger))
					trigger.SendMessage("OnTriggerEnter", player);
			// Enum.IsDefined matches names exactly, so "c" or "2" presses nothing.
			Engine.Frame(0.5f, words.Where(w => Enum.IsDefined(typeof(KeyCode), w)).Select(Enum.Parse<KeyCode>).ToArray());
		}
	}
}
