// Stand-in for the Kinect sensor, a device that isn't here: a component that answers
// Kinect.KinectInterface from what the host hands it (a skeleton's joint positions, colour and
// depth frames, the sensor's placement). Not the sensor's SDK or driver code.
using UnityEngine;

namespace Kinect
{
	public class KinectSensor : MonoBehaviour, KinectInterface
	{
		public float sensorHeight;
		public Vector4 lookAt;
		public Vector3 kinectCenter;

		NuiSkeletonFrame skeleton;
		Color32[] color;
		short[] depth;
		bool newSkeleton, newColor, newDepth;

		// The sensor lives on through level loads, so one is made per run.
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>Hands over one tracked skeleton: a position per NuiSkeletonPositionIndex.</summary>
		public void SetSkeleton(Vector3[] joints)
		{
			NuiSkeletonData data = new NuiSkeletonData
			{
				eTrackingState = NuiSkeletonTrackingState.SkeletonTracked,
				SkeletonPositions = new Vector4[(int)NuiSkeletonPositionIndex.Count],
				eSkeletonPositionTrackingState = new NuiSkeletonPositionTrackingState[(int)NuiSkeletonPositionIndex.Count]
			};
			for (int i = 0; i < joints.Length; i++)
			{
				data.SkeletonPositions[i] = new Vector4(joints[i].x, joints[i].y, joints[i].z, 1);
				data.eSkeletonPositionTrackingState[i] = NuiSkeletonPositionTrackingState.Tracked;
			}
			skeleton = new NuiSkeletonFrame { SkeletonData = new NuiSkeletonData[6] };
			skeleton.SkeletonData[0] = data;
			newSkeleton = true;
		}

		public void SetColor(Color32[] frame) { color = frame; newColor = true; }
		public void SetDepth(short[] frame) { depth = frame; newDepth = true; }

		public float getSensorHeight() { return sensorHeight; }
		public Vector4 getLookAt() { return lookAt; }
		public Vector3 getKinectCenter() { return kinectCenter; }

		public bool pollSkeleton() { bool r = newSkeleton; newSkeleton = false; return r; }
		public NuiSkeletonFrame getSkeleton() { return skeleton; }
		public bool pollColor() { bool r = newColor; newColor = false; return r; }
		public Color32[] getColor() { return color; }
		public bool pollDepth() { bool r = newDepth; newDepth = false; return r; }
		public short[] getDepth() { return depth; }
	}
}
