// Stand-in for UnityEngine's field attributes SerializeField and HideInInspector.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
}
