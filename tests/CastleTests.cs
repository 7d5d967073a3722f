using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CastleTests
{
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
		Console.SetOut(output);
		Engine.Frame(0.5f, keys);
		return output.ToString();
	}

	[Fact]
	public void ZoneSwitchSetsMaskFarClipAndSunMode()
	{
		Frame();
		Camera camera = Get<Camera>("Main Camera");
		Light sun = Get<Light>("Sun");
		QualitySettings.pixelLightCount = 2;
		Walk("APARTMENTS");
		Assert.Equal((16, 200f, LightRenderMode.Auto), (camera.cullingMask, camera.farClipPlane, sun.renderMode));
		QualitySettings.pixelLightCount = 1;
		Walk("APARTMENTS");
		Assert.Equal(LightRenderMode.ForceVertex, sun.renderMode);
	}
}
