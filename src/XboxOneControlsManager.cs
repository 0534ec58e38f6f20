/*
 * A MonoBehaviour whose Main method has an empty body.
 */
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class XboxOneControlsManager : UnityEngine.MonoBehaviour
{
    public virtual void Main()
    {
    }
}
