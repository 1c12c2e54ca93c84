/*
 * Air bar colours and thresholds; ColoriseAIR_bar reads ful, mid, low and mid_p.
 */
using UnityEngine;
using System;


[System.Serializable]
public class aircolors {
  public Color ful;
  public Color mid;
  public Color low;

  public float ful_p;
  public float mid_p;
  public float low_p;
}
