/*
 * Declares a Gui subclass that adds no members of its own.
 */
using UnityEngine;

public class Background : Gui
{
}
