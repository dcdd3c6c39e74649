/*
 * Holds an entry name and a point value.
 */
using UnityEngine;

public class CodexTarget : MonoBehaviour {

	public string EntryName;
	public int PointValue;
}
