/*
 * Per-terrain references the mystream setters read: template terrains whose alphamap, tree and
 * detail data get copied, object groups toggled on or off, and the river to move.
 */
using UnityEngine;

public class mystream_terrainSpecific : MonoBehaviour {
	public Terrain mud;
	public Terrain rocky;
	public Terrain sandy;
	public Terrain mix;
	public Terrain tree25;
	public Terrain tree50;
	public Terrain tree75;
	public Terrain tree100;
	public Terrain noveg;
	public Terrain grass;
	public Terrain semidiverse;
	public Terrain diverse;
	public GameObject group1benthics;
	public GameObject group2benthics;
	public GameObject group3benthics;
	public GameObject dangerousTrash;
	public GameObject lotsOfTrash;
	public GameObject someTrash;
	public GameObject turbs;
	public GameObject moreTurbs;
	public GameObject river;
}
