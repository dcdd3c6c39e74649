/*
 * Builds the stream scene from the questionnaire answers held in the static mystream_settings
 * fields. Awake first tunes FollowCamera's water density and its target's buoyancy, then picks one
 * of three channel layouts, which fixes myTerrain. Every later setter reads myTerrain's
 * mystream_terrainSpecific component, so the curvature call must come first. The setters then copy
 * texture, tree and detail data from template terrains onto myTerrain and switch object groups on
 * or off. Each setter reacts only to the indices it lists; any other value leaves that aspect
 * unchanged.
 */
using UnityEngine;

public class mystream : MonoBehaviour {
	/// <summary>
	/// Three objects per layout, toggled together by setCurvature; the t_ object must carry the
	/// Terrain and mystream_terrainSpecific components read there.
	/// </summary>
	public GameObject t_straight;
	public GameObject r_straight;
	public GameObject ng_straight;
	public GameObject t_someCurvy;
	public GameObject r_someCurvy;
	public GameObject ng_someCurvy;
	public GameObject t_curvy;
	public GameObject r_curvy;
	public GameObject ng_curvy;
	/// <summary>
	/// Terrain of the chosen layout; assigned only in setCurvature and used as the copy target by
	/// all later setters.
	/// </summary>
	private Terrain myTerrain;
	void Awake(){
		// Set on every scene load, before any questionnaire setting is applied.
		GetComponent<FollowCamera>().densityWater = .02f;
		GetComponent<FollowCamera>().target.buoyancy = .3f;
		setCurvature(mystream_settings.curvature);
		setSubstrateSize(mystream_settings.substrateSize);
		setWaterLevel(mystream_settings.waterLevel);
		setCanopyCover(mystream_settings.canopyCover);
		setRipVeg(mystream_settings.ripVeg);
		setMacroInverts(mystream_settings.macroinverts);
		setTrashLevel(mystream_settings.trashLevel);
		setTurbidity(mystream_settings.turbidityLevel);
		// Flush pushes the terrain data changes made above into the displayed terrain.
		myTerrain.Flush ();
	}
	/// <summary>
	/// Index 0 is straight, 1 somewhat curvy and 2 curvy. Activates that layout's three objects,
	/// deactivates the other six, and points FollowCamera.river at the river of the new myTerrain.
	/// Any other index changes nothing.
	/// </summary>
	private void setCurvature(int i){
		if(i == 0){
			myTerrain = t_straight.GetComponent<Terrain>();
			t_someCurvy.SetActive(false);
			r_someCurvy.SetActive(false);
			ng_someCurvy.SetActive(false);
			t_curvy.SetActive(false);
			r_curvy.SetActive(false);
			ng_curvy.SetActive(false);
			t_straight.SetActive(true);
			r_straight.SetActive(true);
			ng_straight.SetActive(true);
			GetComponent<FollowCamera>().river = myTerrain.GetComponent<mystream_terrainSpecific>().river;
		}
		else if(i == 1){
			myTerrain = t_someCurvy.GetComponent<Terrain>();
			t_straight.SetActive(false);
			r_straight.SetActive(false);
			ng_straight.SetActive(false);
			t_curvy.SetActive(false);
			r_curvy.SetActive(false);
			ng_curvy.SetActive(false);
			t_someCurvy.SetActive(true);
			r_someCurvy.SetActive(true);
			ng_someCurvy.SetActive(true);
			GetComponent<FollowCamera>().river = myTerrain.GetComponent<mystream_terrainSpecific>().river;
		}
		else if(i == 2){
			myTerrain = t_curvy.GetComponent<Terrain>();
			t_straight.SetActive(false);
			r_straight.SetActive(false);
			ng_straight.SetActive(false);
			t_someCurvy.SetActive(false);
			r_someCurvy.SetActive(false);
			ng_someCurvy.SetActive(false);
			t_curvy.SetActive(true);
			r_curvy.SetActive(true);
			ng_curvy.SetActive(true);
			GetComponent<FollowCamera>().river = myTerrain.GetComponent<mystream_terrainSpecific>().river;
		}
	}
	/// <summary>
	/// Moves the layout's river vertically while keeping x and z: index 0 puts it at y = -10, 1 at
	/// -8 and 2 at -6, so each step raises the water 2 units.
	/// </summary>
	private void setWaterLevel(int i){
		GameObject river = myTerrain.GetComponent<mystream_terrainSpecific>().river;
		if (i == 0) {
			river.transform.position = new Vector3 (river.transform.position.x, -10f, river.transform.position.z);
		} else if (i == 1) {
			river.transform.position = new Vector3 (river.transform.position.x, -8f, river.transform.position.z);
		}else if (i == 2) {
			river.transform.position = new Vector3(river.transform.position.x, -6f, river.transform.position.z);
		}
	}
	/// <summary>
	/// Replaces myTerrain's tree instances with those of one template terrain: index 0 uses tree25,
	/// 1 tree50, 2 tree75 and 3 tree100. The whole array is swapped, so the trees previously on
	/// myTerrain are discarded.
	/// </summary>
	private void setCanopyCover(int i){
		Terrain t25 = myTerrain.GetComponent<mystream_terrainSpecific> ().tree25;
		Terrain t50 = myTerrain.GetComponent<mystream_terrainSpecific> ().tree50;
		Terrain t75 = myTerrain.GetComponent<mystream_terrainSpecific> ().tree75;
		Terrain t100 = myTerrain.GetComponent<mystream_terrainSpecific> ().tree100;
		if (i == 0) {
			myTerrain.terrainData.treeInstances = t25.terrainData.treeInstances;
		} else if (i == 1) {
			myTerrain.terrainData.treeInstances = t50.terrainData.treeInstances;
		} else if (i == 2) {
			myTerrain.terrainData.treeInstances = t75.terrainData.treeInstances;
		}else if(i == 3){
			myTerrain.terrainData.treeInstances = t100.terrainData.treeInstances;
		}
	}
	/// <summary>
	/// Copies detail layers 0 through 4 from the template chosen by index (0 noveg, 1 grass, 2
	/// semidiverse, 3 diverse) onto myTerrain. Each layer is written at the origin using the
	/// template's full detail width and height, and detail layers beyond index 4 are left
	/// untouched.
	/// </summary>
	private void setRipVeg(int i){
		Terrain noveg = myTerrain.GetComponent<mystream_terrainSpecific> ().noveg;
		Terrain grass = myTerrain.GetComponent<mystream_terrainSpecific> ().grass;
		Terrain semidiverse = myTerrain.GetComponent<mystream_terrainSpecific> ().semidiverse;
		Terrain diverse = myTerrain.GetComponent<mystream_terrainSpecific> ().diverse;
		if (i == 0) {
			for (int j = 0; j < 5; j++) {
				myTerrain.terrainData.SetDetailLayer(0, 0, j, noveg.terrainData.GetDetailLayer(0, 0,  noveg.terrainData.detailWidth,  noveg.terrainData.detailHeight, j)); 
			}
			//copy over no veg terrain
		} else if (i == 1) {
			for (int j = 0; j < 5; j++) {
				myTerrain.terrainData.SetDetailLayer(0, 0, j, grass.terrainData.GetDetailLayer(0, 0,  grass.terrainData.detailWidth,  grass.terrainData.detailHeight, j)); 
			}
		} else if (i == 2) {
			for (int j = 0; j < 5; j++) {
				myTerrain.terrainData.SetDetailLayer(0, 0, j, semidiverse.terrainData.GetDetailLayer(0, 0,  semidiverse.terrainData.detailWidth,  semidiverse.terrainData.detailHeight, j)); 
			}
		} else if (i == 3) {
			for (int j = 0; j < 5; j++) {
				myTerrain.terrainData.SetDetailLayer(0, 0, j, diverse.terrainData.GetDetailLayer(0, 0,  diverse.terrainData.detailWidth,  diverse.terrainData.detailHeight, j)); 
			}
		}
		
	}
	/// <summary>
	/// Overwrites myTerrain's alphamaps, the per-texture blend weights, with the whole alphamap of
	/// one template read from its origin: index 0 uses mud, 1 rocky, 2 sandy and 3 mix.
	/// </summary>
	private void setSubstrateSize(int i){
		Terrain mud = myTerrain.GetComponent<mystream_terrainSpecific> ().mud;
		Terrain rocky = myTerrain.GetComponent<mystream_terrainSpecific> ().rocky;
		Terrain sandy = myTerrain.GetComponent<mystream_terrainSpecific> ().sandy;
		Terrain mix = myTerrain.GetComponent<mystream_terrainSpecific> ().mix;
		if (i == 0) {
			myTerrain.terrainData.SetAlphamaps(0, 0, mud.terrainData.GetAlphamaps(0, 0, mud.terrainData.alphamapWidth, mud.terrainData.alphamapHeight));
		} else if (i == 1) {
			myTerrain.terrainData.SetAlphamaps(0, 0, rocky.terrainData.GetAlphamaps(0, 0, rocky.terrainData.alphamapWidth, rocky.terrainData.alphamapHeight));
		}else if (i == 2) {
			myTerrain.terrainData.SetAlphamaps(0, 0, sandy.terrainData.GetAlphamaps(0, 0, sandy.terrainData.alphamapWidth, sandy.terrainData.alphamapHeight));
		}else if (i == 3) {
			myTerrain.terrainData.SetAlphamaps(0, 0, mix.terrainData.GetAlphamaps(0, 0, mix.terrainData.alphamapWidth, mix.terrainData.alphamapHeight));
		}
	}
	/// <summary>
	/// Shows at most one benthic group: index 0 shows none, 1 group3benthics, 2 group2benthics and
	/// 3 group1benthics, so a higher index enables a lower-numbered group.
	/// </summary>
	private void setMacroInverts(int i){
		GameObject group1benthics = myTerrain.GetComponent<mystream_terrainSpecific> ().group1benthics;
		GameObject group2benthics = myTerrain.GetComponent<mystream_terrainSpecific> ().group2benthics;
		GameObject group3benthics = myTerrain.GetComponent<mystream_terrainSpecific> ().group3benthics;
		if (i == 0) {
			group1benthics.SetActive (false);
			group2benthics.SetActive (false);
			group3benthics.SetActive (false);
		} else if (i == 1) {
			group3benthics.SetActive (true);
			group1benthics.SetActive (false);
			group2benthics.SetActive (false);
		} else if (i == 2) {
			group2benthics.SetActive (true);
			group1benthics.SetActive (false);
			group3benthics.SetActive (false);
		} else if (i == 3) {
			group1benthics.SetActive (true);
			group2benthics.SetActive (false);
			group3benthics.SetActive (false);
		}

	}
	/// <summary>
	/// Trash groups stack at the low end: index 0 shows dangerousTrash and lotsOfTrash, 1 only
	/// lotsOfTrash, 2 only someTrash, and 3 none.
	/// </summary>
	private void setTrashLevel(int i){
		GameObject dangerousTrash = myTerrain.GetComponent<mystream_terrainSpecific> ().dangerousTrash;
		GameObject lotsOfTrash = myTerrain.GetComponent<mystream_terrainSpecific> ().lotsOfTrash;
		GameObject someTrash = myTerrain.GetComponent<mystream_terrainSpecific> ().someTrash;
		if (i == 0) {
			dangerousTrash.SetActive (true);
			lotsOfTrash.SetActive (true);
			someTrash.SetActive (false);
		} else if (i == 1) {
			lotsOfTrash.SetActive (true);
			someTrash.SetActive (false);
			dangerousTrash.SetActive (false);
		} else if (i == 2) {
			someTrash.SetActive (true);
			lotsOfTrash.SetActive (false);
			dangerousTrash.SetActive (false);
		} else if (i == 3) {
			someTrash.SetActive (false);
			lotsOfTrash.SetActive (false);
			dangerousTrash.SetActive (false);
		}
	}
	/// <summary>
	/// Index 0 hides both turbidity groups, 1 shows turbs, and 2 shows turbs plus moreTurbs.
	/// </summary>
	private void setTurbidity(int i){
		GameObject turbs = myTerrain.GetComponent<mystream_terrainSpecific> ().turbs;
		GameObject moreTurbs = myTerrain.GetComponent<mystream_terrainSpecific> ().moreTurbs;
		if (i == 0) {
			turbs.SetActive (false);
			moreTurbs.SetActive (false);
		} else if (i == 1) {
			turbs.SetActive (true);
			moreTurbs.SetActive (false);
		} else if (i == 2) {
			turbs.SetActive (true);
			moreTurbs.SetActive (true);
		}
	}
}
