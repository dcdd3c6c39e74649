using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
public class IncludeInBuild : MonoBehaviour {
	[SerializeField] private Object[] IncludedObjects;
	[SerializeField] private Shader[] IncludedShaders; 
}
