/*
 * Raises the static Enabled and Disabled events whenever any TargetMonitor instance is enabled or
 * disabled.
 */
using System;
using UnityEngine;


public class TargetMonitor : MonoBehaviour {

    void OnEnable () {
    	// The event is null when nobody has subscribed, hence the check before invoking.
    	if (Enabled != null) {
    		Enabled();
    	}
    }

    void OnDisable () {
    	if (Disabled != null) {
    		Disabled();
    	}
    }

    public static event Action Enabled;
    public static event Action Disabled;
}
