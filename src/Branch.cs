/*
 * Dresses a new plant branch with random sprites, registers it with its plant and adds to the
 * score, then undoes the registration when the branch goes away. Nature's seed calls OnSeed once
 * placement is set, Nature's growth ticks call CheckConnections and OnFinishCheck, and SafeDestroy
 * calls OnDestroy. The Conector child reads the connector sprite arrays, pairing each front sprite
 * with the same index in its Back array.
 */
using System.Collections.Generic;
using UnityEngine;

public class Branch : Nature {

	/// <summary>
	/// Paired by index with skinBack. OnSeed picks one index for both arrays, so skinBack must be
	/// at least as long as skin.
	/// </summary>
	public Sprite[] skin;
	public Sprite[] skinBack;
	public Sprite[] connectorSkin1Way;
	public Sprite[] connectorSkin1WayBack;
	public Sprite[] connectorSkin2Way;
	public Sprite[] connectorSkin2WayBack;
	public Sprite[] connectorSkin3Way;
	public Sprite[] connectorSkin3WayBack;
	public Sprite[] Root;
	public Sprite[] RootBack;
	public Sprite[] Leaf;
	public Sprite edgeUp;
	public Sprite edgeLeft;
	public Sprite edgeRight;
	public GameObject branchUp;
	public GameObject branch;
	public GameObject branchDown;
	public Conector connector;
	public GameObject root;
	public Nodes head;
	/// <summary>
	/// NewBranch sets this to true for forward growth after seed returns. Conector reads it in
	/// Start to decide whether to show the lower segment.
	/// </summary>
	public bool straight = false;
	public bool finishGrowth;

	protected override void OnSeed(){
		plant.StartNewGrowth();
		finishGrowth = false;

		// One index dresses all three segments, so the segments match each other.
		int skinIndex = Random.Range (0, skin.Length);
		branch.GetComponent<SpriteRenderer> ().sprite = skin [skinIndex];
		branch.GetComponentInChildren<YellowThing> ().GetComponent<SpriteRenderer> ().sprite = skinBack [skinIndex];
		branchUp.GetComponent<SpriteRenderer> ().sprite = skin [skinIndex];
		branchUp.GetComponentInChildren<YellowThing> ().GetComponent<SpriteRenderer> ().sprite = skinBack [skinIndex];
		branchDown.GetComponent<SpriteRenderer> ().sprite = skin [skinIndex];
		branchDown.GetComponentInChildren<YellowThing> ().GetComponent<SpriteRenderer> ().sprite = skinBack [skinIndex];
		newRoot ();

		SpriteRenderer[] sprites = gameObject.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer sr in sprites) {
			sr.sortingOrder = 2;
		}

		gameObject.GetComponentInChildren<ReduceSize> ().NormalSize ();

		plant.branchList.Add (this);

		// plant.score is the running total over the plant's branches. The old flying number is
		// scheduled for removal and the new total is shown in a fresh one at this branch.
		if (plant.score == 0) {
			plant.score = GameControl.scoreRate.newBranch;
			GameControl.Score += GameControl.scoreRate.newBranch;
		} else {
			plant.score += GameControl.scoreRate.newBranch;
			GameControl.Score += GameControl.scoreRate.newBranch;
		}

		if (plant.flyingNumber != null) {
			plant.flyingNumber.Destroy (GameControl.flyingPointsForPlantDestroyTime);
		}

		plant.flyingNumber = GameControl.FlyingScoreBranch (plant.score, transform.position);

		if (IsVertical () && position2D.x == JMFUtils.gm.plantExit.x && position2D.y == JMFUtils.gm.plantExit.y) {
			plant.IsExit = true;
		}
	}

	/// <summary>
	/// Unity also calls OnDestroy when the object is destroyed, so this can run again after
	/// SafeDestroy's explicit call. A second Remove simply finds nothing.
	/// </summary>
	protected override void OnDestroy(){
		if (IsVertical () && position2D.x == JMFUtils.gm.plantExit.x && position2D.y == JMFUtils.gm.plantExit.y) {
			plant.IsExit = false;
		}

		plant.branchList.Remove (this);
	}

	public override void ChangeColor(){
	}

	protected override void CheckConnections(){
		connector.updateConnections ();
		head.updateNodes ();
	}

	protected override void OnStartCheck(){
	}
	protected override void OnFinishCheck(){
		finishGrowth = true;
	}

	void newRoot(){
		if (Root.Length > 0) {
			
			int rIndex = Random.Range (0, Root.Length);

			Sprite rootSkin = Root [rIndex];
			root.GetComponent<SpriteRenderer> ().sprite = rootSkin;

			Sprite rootSkinBack = RootBack [rIndex];
			SpriteRenderer renderBack = null;
			YellowThing yt = root.GetComponentInChildren<YellowThing> ();
			if (yt != null) {
				renderBack = yt.GetComponent<SpriteRenderer> ();

				if (renderBack != null) {
					renderBack.sprite = rootSkinBack;
				}
			}

			// Shifts the root up or down by at most a 24th of the cell size; with size 4 the shift
			// stays within about ±0.17.
			float limit = size / 24;
			float shift = Random.Range (-limit, limit);
			Vector3 rootPos = root.transform.localPosition;
			rootPos.y += shift;
			rootPos.z -= 0.5f;
			root.transform.localPosition = rootPos;

			Vector3 flip = root.transform.localScale;
			// Random.Range with int bounds excludes the upper bound, so this gives 0 or 1 and dir
			// is 1 or -1. The root is mirrored half the time.
			float dir = 1.0f - 2.0f * Random.Range (0, 2);
			flip.x *= dir;
			root.transform.localScale = flip;

		}
	}
}
