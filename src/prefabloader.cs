/*
 * Spawns kinectprefab on Awake unless a Kinect_Prefab(Clone) object already exists.
 */
using UnityEngine;

public class prefabloader : MonoBehaviour {

	public GameObject kinectprefab;
	void  Awake (){
		if(!GameObject.Find("Kinect_Prefab(Clone)")){
			Instantiate(kinectprefab);
		}		
	}
	void Update () {
	}
}
