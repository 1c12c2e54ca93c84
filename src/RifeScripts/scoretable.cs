/*
 * Empty serializable class: it declares no fields or methods.
 */
using UnityEngine;

[System.Serializable]
public class scoretable {
}
