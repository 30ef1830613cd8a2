/*
 * Scene-wide registry of FinderObject components looked up by their F key. The latest Finder to
 * run Awake becomes the instance, and every static call goes through it. This means any Add,
 * Remove or Get before that Awake has no list to use. Add and Remove also notify any subscribed
 * listeners.
 */
using System.Collections.Generic;
using UnityEngine;

public enum F {
	None,
	TitleMenu,
	Joystick,
	Shake,
	Obstacle,
	Enemy,
	EnemyShooter,
	EnemyHide,
	Boss,
	SpawnManager,
	WeaponStore,
	Missiles,
	LevelSelect,
	Player,
	LevelManager,
	RootCamera,
	UIMobile,
	Camera,
}

public class Finder : MonoBehaviour {
	public delegate void OnObjectAdded(FinderObject o);
	public static OnObjectAdded onObjectAdded;

	public delegate void OnObjectRemoved(FinderObject o);
	public static OnObjectRemoved onObjectRemoved;

	[SerializeField] private List<FinderObject> objects = new List<FinderObject>();

	private static Finder instance { get; set; }

	public static Finder Instance { get { return instance; } }

	public static List<FinderObject> Objects { get { return Instance.objects; } }

	private void Awake() {
		// If several Finders exist, the one whose Awake runs last replaces the others.
		instance = this;
	}

	public static void Add(F key, FinderObject value) {
		Objects.Add(value);
		if(null == onObjectAdded) {
			return;
		}

		onObjectAdded(value);
	}

	public static void Remove(F key, FinderObject value) {
		Objects.Remove(value);
		if(null == onObjectRemoved) {
			return;
		}

		onObjectRemoved(value);
	}

	public static GameObject Get(F key) {
		// Linear scan that returns the first registered object with the key, or null when none
		// matches.
		for(int i = 0; i < Objects.Count; i++) {
			if(Objects[i].key == key) {
				return Objects[i].gameObject;
			}
		}

		return null;
	}

	public static T GetComponent<T>(F key) {
		for(int i = 0; i < Objects.Count; i++) {
			if(Objects[i].key == key) {
				// Uses the first object with a matching key, even if a later object with the same
				// key has the component.
				return Objects[i].GetComponent<T>();
			}
		}

		return default(T);
	}
}
