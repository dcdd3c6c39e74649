using UnityEngine;
using Kinect;

/// <summary>
/// Moves one object per skeleton joint to where the sensor sees that joint, relative to this
/// object. With no sensor in the scene Kinect_Disconnected is set and nothing moves.
/// </summary>
public class KinectPointController : MonoBehaviour {
	public GameObject HipCenter, Spine, ShoulderCenter, Head;
	public GameObject ShoulderLeft, ElbowLeft, WristLeft, HandLeft;
	public GameObject ShoulderRight, ElbowRight, WristRight, HandRight;
	public GameObject HipLeft, KneeLeft, AnkleLeft, FootLeft;
	public GameObject HipRight, KneeRight, AnkleRight, FootRight;

	public bool Kinect_Disconnected;

	private KinectInterface kinect;
	private GameObject[] joints;

	void Start () {
		kinect = FindObjectOfType(typeof(KinectInterface)) as KinectInterface;
		Kinect_Disconnected = kinect == null;
		// Same order as NuiSkeletonPositionIndex.
		joints = new GameObject[] { HipCenter, Spine, ShoulderCenter, Head,
			ShoulderLeft, ElbowLeft, WristLeft, HandLeft,
			ShoulderRight, ElbowRight, WristRight, HandRight,
			HipLeft, KneeLeft, AnkleLeft, FootLeft,
			HipRight, KneeRight, AnkleRight, FootRight };
	}

	void Update () {
		if (Kinect_Disconnected || !kinect.pollSkeleton()) {
			return;
		}
		foreach (NuiSkeletonData skeleton in kinect.getSkeleton().SkeletonData) {
			if (skeleton.eTrackingState != NuiSkeletonTrackingState.SkeletonTracked) {
				continue;
			}
			for (int i = 0; i < joints.Length; i++) {
				if (joints[i] != null) {
					joints[i].transform.position = transform.TransformPoint(skeleton.SkeletonPositions[i]);
				}
			}
			return;
		}
	}
}
