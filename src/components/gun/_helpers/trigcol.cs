/*
 * Three inspector colours: faint red, translucent green and opaque green by default.
 */
using UnityEngine;
using System;


[System.Serializable]
public class trigcol {
  public Color idl=new Color(1,0,0,0.1f);
  public Color ovr=new Color(0,1,0,0.3f);
  public Color act=new Color(0,1,0,1);
}
