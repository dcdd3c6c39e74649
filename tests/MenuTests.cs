/*
 * Clicking Start on the menu must load level 1 terrain7, the first level.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ClickingStartLoadsTheFirstLevel()
	{
		Play.Start("Menu", () => MenuScene.Build(false));
		Host.Step();
		Play.Click("Start");
		Assert.Equal("level 1 terrain7", Application.loadedLevelName);
	}
}
