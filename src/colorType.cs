using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// Colours of the cubots and of the cases
public enum colorType
{
	None,
	Blue,
	Red,
	Green,
	Purple,
	Orange
}
