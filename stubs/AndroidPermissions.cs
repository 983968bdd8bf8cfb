// Stand-in for the Android runtime-permissions plug-in: it plays the device's dialog, grants what is
// asked for, remembers it, and calls back granted for each permission.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidPermissionCallback
{
	internal readonly Action<string> granted;

	/// <summary>onDenied is never called: this stand-in grants every request.</summary>
	public AndroidPermissionCallback (Action<string> onGranted, Action<string> onDenied)
	{
		granted = onGranted;
	}
}

public static class AndroidPermissionsManager
{
	internal static readonly HashSet<string> granted = new HashSet<string> ();

	public static bool IsPermissionGranted (string permission) { return granted.Contains (permission); }

	public static void RequestPermission (string[] permissions, AndroidPermissionCallback callback)
	{
		Debug.Log ("Permission dialog: " + string.Join (", ", permissions));
		foreach (string permission in permissions) {
			granted.Add (permission);
			callback.granted (permission);
		}
	}
}
