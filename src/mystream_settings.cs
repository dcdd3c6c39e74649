/*
 * Holds the questionnaire answers in static fields so they survive loading the mystream scene.
 */
using UnityEngine;

public class mystream_settings : MonoBehaviour {
	public static int curvature;
	public static int waterLevel;
	public static int turbidityLevel;
	public static int canopyCover;
	public static int ripVeg;
	public static int substrateSize;
	public static int trashLevel;
	public static int macroinverts;
}
