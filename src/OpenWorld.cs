/*
 * The bridge (cross) on the level map in front of a world. Its world id comes from the object name,
 * "... (N)", as LevelOpen reads it; it registers in World.openWorld[N] and shows the bridge open or
 * closed. Place it directly under the map content: crossPosition is its position there.
 */
using UnityEngine;

public class OpenWorld : MonoBehaviour {

	public int worldId;
	public GameObject bridgeOpen;
	public GameObject bridgeClosed;

	public Vector3 crossPosition {
		get { return transform.localPosition; }
	}

	void Awake() {
		string name = gameObject.name;
		int i = name.IndexOf('(') + 1;
		int l = name.IndexOf(')') - i;
		worldId = int.Parse(name.Substring(i, l));
		World.openWorld[worldId] = this;
	}

	void Start() {
		ShowBridge(World.IsOpen(worldId));
	}

	// World.Open: the bridge opens and the map moves over this cross on to the world's first level.
	public void OpenWorldAnim(bool open) {
		ShowBridge(open);
		if (open) World.mapMovement.MoveMapCross(worldId, 1.5f);
	}

	void ShowBridge(bool open) {
		bridgeOpen.SetActive(open);
		bridgeClosed.SetActive(!open);
	}
}
