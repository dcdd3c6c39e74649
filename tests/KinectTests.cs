using System.Linq;
using Kinect;
using UnityEngine;
using Xunit;

public class KinectTests
{
	[Fact]
	public void HandRestingOnAnEntryPicksWhatAClickThereWould()
	{
		Play.Start("Menu", () => MenuScene.Build(true));
		Play.Hands(Play.HeldOut(-1), Play.HeldOut(1));
		Host.Step();
		Assert.DoesNotContain(Host.Drawn, d => d.Text != null && d.Text.StartsWith("Kinect"));

		// Move the right hand so that its cursor is drawn over "Start".
		Vector2 target = Play.Drawn("Start").center;
		GameObject rbig = GameObject.Find("rbig");
		Vector3 world = Camera.main.ViewportToWorldPoint(new Vector3(target.x / Screen.width, target.y / Screen.height, 10));
		// rbig's screen point is drawn with y down: a hand moved up moves rbig down and its cursor up.
		Vector3 reach = (world - rbig.transform.position) / 75;
		reach.y = -reach.y;
		Host.Step();
		float before = Host.Drawn.Last(d => d.Kind == "Label" && d.Image != null).Rect.center.y;
		Play.Hands(Play.HeldOut(-1), Play.HeldOut(1) + reach);
		Host.Run(0.76f);
		GuiItem icon = Host.Drawn.Last(d => d.Kind == "Label" && d.Image != null);
		Assert.True(icon.Rect.Contains(target));
		// The hand went up, and so did its cursor on the screen.
		Assert.True(reach.y > 0 && icon.Rect.center.y < before);
		GuiItem bar = Host.Drawn.Single(d => d.Image == ((menuscript)Object.FindObjectOfType(typeof(menuscript))).box);
		Assert.InRange(bar.Rect.height, 30, 45);
		Assert.Equal("Menu", Application.loadedLevelName);

		Host.Run(0.76f);
		Assert.Equal("level 1 terrain7", Application.loadedLevelName);
	}

	[Fact]
	public void WithoutSensorTheMenuKeepsToTheMouse()
	{
		Play.Start("Menu", () => MenuScene.Build(false));
		Host.Step();
		Assert.True(GameObject.Find("point test").GetComponent<KinectPointController>().Kinect_Disconnected);
		Assert.DoesNotContain(Host.Drawn, d => d.Text != null && d.Text.StartsWith("Kinect"));
	}

	[Fact]
	public void OneSensorPerRunAndItsSkeletonMovesTheJoints()
	{
		Play.Start("Menu", () => MenuScene.Build(true));
		Host.Step();
		Assert.False(GameObject.Find("point test").GetComponent<KinectPointController>().Kinect_Disconnected);
		Assert.Contains(Host.Drawn, d => d.Text == "Kinect: Hold both hands out in front to start");
		Play.Hands(new Vector3(-0.3f, 0.1f, 1.5f), Play.HeldOut(1));
		Host.Step();
		// The menu's sensor space has its depth turned round.
		Assert.Equal(new Vector3(-0.3f, 0.1f, -1.5f), GameObject.Find("HandLeft").transform.position);

		Host.Load("Menu");
		Host.Step();
		Assert.Single(Object.FindObjectsOfType(typeof(KinectSensor)));
	}
}
