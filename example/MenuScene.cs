using UnityEngine;
using Kinect;

/// <summary>
/// The "Menu" scene's objects as Unity would load them: the main camera, the menu with menuscript
/// and menukinect, the "point test" KinectPointController with the joint objects that it moves,
/// the two hand cursors, and prefabloader with the Kinect prefab (holding the sensor stand-in only
/// when one is asked for).
/// </summary>
public static class MenuScene
{
	public static void Build(bool sensor)
	{
		GameObject[] left, right;
		// The sensor looks back at the player, so its depth axis is turned round: hands held out
		// toward it lie further along +z than the shoulders.
		PointTest(sensor, out left, out right).transform.localScale = new Vector3(1, 1, -1);

		GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 1, -10);

		GameObject menu = new GameObject("menu", typeof(menuscript), typeof(menukinect));
		menuscript ms = menu.GetComponent<menuscript>();
		ms.box = new Texture2D(400, 100);
		ms.logo = new Texture2D(256, 256);
		ms.myfont = new GUISkin();
		menukinect mk = menu.GetComponent<menukinect>();
		mk.left_arm = left;
		mk.right_arm = right;
		mk.left_hand = left[2];
		mk.right_hand = right[2];
		mk.lbig = new GameObject("lbig");
		mk.lbig.transform.position = new Vector3(-2, 1, 0);
		mk.rbig = new GameObject("rbig");
		mk.rbig.transform.position = new Vector3(2, 1, 0);
		mk.cam = cam;
		mk.hand_icon_left = new Texture2D(64, 64);
		mk.hand_icon_right = new Texture2D(64, 64);
	}

	/// <summary>
	/// The Kinect objects that every scene played by hand holds: prefabloader with the Kinect
	/// prefab (holding the sensor stand-in only when one is asked for) and the "point test"
	/// KinectPointController with each arm's shoulder, elbow and hand objects.
	/// </summary>
	public static KinectPointController PointTest(bool sensor, out GameObject[] left, out GameObject[] right)
	{
		GameObject kinect = Host.Prefab(() =>
		{
			GameObject k = new GameObject("Kinect_Prefab");
			if (sensor) k.AddComponent<KinectSensor>();
			return k;
		});
		new GameObject("prefabloader", typeof(prefabloader)).GetComponent<prefabloader>().kinectprefab = kinect;

		KinectPointController kpc = new GameObject("point test", typeof(KinectPointController)).GetComponent<KinectPointController>();
		left = Arm("Left", -1);
		right = Arm("Right", 1);
		kpc.ShoulderLeft = left[0]; kpc.ElbowLeft = left[1]; kpc.HandLeft = left[2];
		kpc.ShoulderRight = right[0]; kpc.ElbowRight = right[1]; kpc.HandRight = right[2];
		return kpc;
	}

	// Shoulder, elbow and hand, hanging at rest by the body.
	static GameObject[] Arm(string side, float x)
	{
		GameObject[] arm = { new GameObject("Shoulder" + side), new GameObject("Elbow" + side), new GameObject("Hand" + side) };
		arm[0].transform.position = new Vector3(0.2f * x, 0.5f, -2f);
		arm[1].transform.position = new Vector3(0.25f * x, 0.2f, -2f);
		arm[2].transform.position = new Vector3(0.25f * x, -0.1f, -2f);
		return arm;
	}
}
