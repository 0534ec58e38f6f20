using System;
using Boo.Lang.Runtime;

[System.Serializable]
/// <summary>Xbox one change profil menu.</summary>
public class XboxOneChangeProfilMenu : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Main is empty, so this component runs no code of its own.
    /// </summary>
    public virtual void Main()
    {
    }
}
