/*
 * xUnit tests that build a fresh castle scene for each test. They stand in for the player walking
 * into triggers by sending OnTriggerEnter directly, and advance the engine in half-second frames
 * while capturing what each frame prints. Castle.Load clears only the object list, so static
 * values such as QualitySettings, Engine.frame and Application.quitRequested keep whatever earlier
 * tests left. The assertions on them either set those values first or hold from any starting
 * value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CastleTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this initializer reloads the scene every
	/// time.
	/// </summary>
	Dictionary<string, GameObject> scene = Castle.Load();

	T Get<T>(string name)
	{
		return scene[name].GetComponent<T>();
	}

	void Walk(string trigger)
	{
		scene[trigger].SendMessage("OnTriggerEnter", Get<Collider>("Player"));
	}

	string Frame(params KeyCode[] keys)
	{
		StringWriter output = new StringWriter();
		// Console output stays redirected to this writer after the call; the next call replaces
		// it.
		Console.SetOut(output);
		Engine.Frame(0.5f, keys);
		return output.ToString();
	}

	[Fact]
	public void ZoneSwitchSetsMaskFarClipAndSunMode()
	{
		// Runs one frame first, so Start has run on every enabled behaviour before the trigger
		// arrives.
		Frame();
		Camera camera = Get<Camera>("Main Camera");
		Light sun = Get<Light>("Sun");
		QualitySettings.pixelLightCount = 2;
		Walk("APARTMENTS");
		Assert.Equal((16, 200f, LightRenderMode.Auto), (camera.cullingMask, camera.farClipPlane, sun.renderMode));
		// With one pixel light instead of two, walking into the same zone is expected to force the
		// sun to vertex lighting.
		QualitySettings.pixelLightCount = 1;
		Walk("APARTMENTS");
		Assert.Equal(LightRenderMode.ForceVertex, sun.renderMode);
	}

	[Fact]
	public void StartEnablesTerrainAppliesInitialZoneAndCullDistances()
	{
		Frame();
		Camera camera = Get<Camera>("Main Camera");
		Assert.True(Get<Terrain>("Terrain").enabled);
		Assert.Equal((2, 500f, 60f), (camera.cullingMask, camera.farClipPlane, camera.layerCullDistances[8]));
	}

	[Fact]
	public void KeysSwitchSsaoMoveQualityAndQuit()
	{
		Frame(KeyCode.C);
		Assert.False(Get<SSAOEffect>("Main Camera").enabled);
		Frame(KeyCode.C);
		Assert.True(Get<SSAOEffect>("Main Camera").enabled);
		// Six steps cover the whole 0 to 5 range from any starting level, so the clamp is reached
		// in each direction.
		for (int i = 0; i < 6; i++)
			Frame(KeyCode.PageDown);
		Assert.Equal(0, QualitySettings.currentLevel);
		for (int i = 0; i < 6; i++)
			Frame(KeyCode.PageUp);
		Assert.Equal(5, QualitySettings.currentLevel);
		Frame(KeyCode.Escape);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void InfoShowsUntilTimeToShowGuiPassesWithoutKey()
	{
		Assert.Contains($"Current Quality Level : {QualitySettings.currentLevel}   SSAO : True", Frame());
		// The first frame is checked above. With a TimeToShowGUI of 5, this loop covers frames 2
		// to 10, and the eleventh frame shows nothing.
		for (int i = 1; i < Get<CsLayersSet>("Main Camera").TimeToShowGUI / 0.5f; i++)
			Assert.Contains("Current Quality Level", Frame());
		Assert.DoesNotContain("Current Quality Level", Frame());
		Assert.Contains("SSAO : False", Frame(KeyCode.C));
	}

	[Fact]
	public void LightSwitchFadesLampsInAndOut()
	{
		Light hall = Get<Light>("Hall Lamp"), tower = Get<Light>("Tower Lamp");
		Frame();
		Walk("TOWER_LIGHTS");
		// One frame after the trigger, the hall lamp is still enabled at zero intensity; one frame
		// later it is disabled while the tower lamp is on.
		Frame();
		Assert.Equal((true, 0f), (hall.enabled, hall.intensity));
		Frame();
		Assert.Equal((false, true), (hall.enabled, tower.enabled));
		Walk("HALL_LIGHTS");
		for (int i = 0; i < 3; i++)
			Frame();
		Assert.Equal((true, Get<CsLightParameters>("Hall Lamp").intensity), (hall.enabled, hall.intensity));
		// No assertion follows; this step passes if a switch with nothing to turn off handles its
		// trigger and a frame without throwing.
		Get<CsLightSwitch>("HALL_LIGHTS").lightOFF = new CsLightParameters[0];
		Walk("HALL_LIGHTS");
		Frame();
	}

	[Fact]
	public void CheapCameraLowersSettingsOnlyWhileItRenders()
	{
		(QualitySettings.pixelLightCount, QualitySettings.shadowCascades, QualitySettings.shadowDistance) = (2, 4, 150);
		// The trailing space keeps shadowDistance 0 from matching a longer number.
		Assert.Contains("Cheap Camera: pixelLights 0 cascades 1 shadowDistance 0 ", Frame());
		Get<CsRendererLighter>("Cheap Camera").shadowDist = false;
		string output = Frame();
		// Main Camera renders before Cheap Camera and still reports the set values after the
		// previous frame's cheap render, so the lowered settings last only while the cheap camera
		// renders. With shadowDist off, the cheap camera leaves shadowDistance at 150.
		Assert.Contains("Main Camera: pixelLights 2 cascades 4 shadowDistance 150 ", output);
		Assert.Contains("Cheap Camera: pixelLights 0 cascades 1 shadowDistance 150 ", output);
	}
}
