/*
 * Component holding two transform references, with empty Start and Update.
 */
using UnityEngine;
using System;

[System.Serializable]
public class gunControl : MonoBehaviour {
public Transform gornjiGumb;
public Transform donjiGUmb;

public virtual void  Start (){

}

public virtual void  Update (){

}
}
