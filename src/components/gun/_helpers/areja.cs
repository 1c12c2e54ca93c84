/*
 * Serializable group of five float values shown as one inspector entry.
 */
using UnityEngine;
using System;


[System.Serializable]
public class areja {
    public float start;
    public float end;
    public float ok_click;
    public float triger;
    public float perc;
}
