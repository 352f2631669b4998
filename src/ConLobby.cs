/*
 * Unity component whose constructor and Main method are both empty, adding no behaviour.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public class ConLobby : UnityEngine.MonoBehaviour
{
    public ConLobby()
    {
    }

    public virtual void Main()
    {
    }

}
