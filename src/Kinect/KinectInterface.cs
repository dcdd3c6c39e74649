/*
 * Sensor source contract: placement queries, plus a poll and a getter for each of the skeleton,
 * color and depth streams.
 */
using UnityEngine;
namespace Kinect{
public interface KinectInterface{
	float getSensorHeight();
	Vector4 getLookAt();
	Vector3 getKinectCenter();
	bool pollSkeleton();
	NuiSkeletonFrame getSkeleton();
	bool pollColor();
	Color32[] getColor();
	bool pollDepth();
	short[] getDepth();

}
}
