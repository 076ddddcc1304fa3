using Xunit;
using UnityEngine;
public class SmokeTests
{
	[Fact]
	public void Scene_builds()
	{
		TestWorld.MainScene();
		Host.Run(1);
		Assert.Contains("TapToStart", Host.ActiveTexts());
	}
}
