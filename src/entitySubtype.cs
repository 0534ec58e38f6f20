using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// Kinds of case
public enum entitySubtype
{
	None,
	CaseDoor,
	CaseButton,
	CaseSwap,
	CaseTeleport,
	CaseBlock
}
