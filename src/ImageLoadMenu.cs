/*
 * Empty MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class ImageLoadMenu : MonoBehaviour
{
}
