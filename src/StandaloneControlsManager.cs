/*
 * Declares a component whose only method, Main, is empty.
 */
using UnityEngine;

public class StandaloneControlsManager : MonoBehaviour
{
	public virtual void Main()
	{
	}

}
