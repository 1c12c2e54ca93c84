/*
 * Empty serializable class with no fields or methods.
 */
using UnityEngine;

[System.Serializable]
public class tour_description {
}
