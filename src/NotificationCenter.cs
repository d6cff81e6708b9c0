/*
 * Shared registry from a notification name to observer components, created on first access to
 * DefaultCenter. PostNotification calls the method of that name on every live observer listed
 * under it, skips observers that lack the method, and lists each observer at most once per name.
 */
using UnityEngine;
using System.Collections.Generic;

public class NotificationCenter {
	private static NotificationCenter defaultCenter;
	private Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>> ();

	public static NotificationCenter DefaultCenter {
		get {
			if (defaultCenter == null) {
				defaultCenter = new NotificationCenter ();
			}
			return defaultCenter;
		}
	}

	public void AddObserver (Component observer, string name) {
		if (!notifications.ContainsKey (name)) {
			notifications [name] = new List<Component> ();
		}
		if (!notifications [name].Contains (observer)) {
			notifications [name].Add (observer);
		}
	}

	public void PostNotification (Component sender, string name) {
		if (!notifications.ContainsKey (name)) {
			return;
		}
		// Unity's == reports destroyed components as null, so these are pruned before any message
		// is sent.
		notifications [name].RemoveAll (observer => observer == null);
		foreach (Component observer in notifications [name].ToArray ()) {
			observer.SendMessage (name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
