// Stand-in for Unity's script attributes, written from the scripts' use of them; not Unity's code.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public sealed class ExecuteInEditMode : Attribute { }
}
