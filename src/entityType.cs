using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// Kinds of entity on the stage
public enum entityType
{
	Entity,
	Interactive,
	Case,
	Cubot
}
