/*
 * Picks the connector sprite that joins a branch to its child branches. Start caches the front and
 * back renderers of this object and of the parent Branch's up and down segments.
 * updateConnections, reached through Branch.CheckConnections, turns the parent's filled slots into
 * a connection kind, then shows, skins and mirrors the renderers to match.
 */
using UnityEngine;

public class Conector : MonoBehaviour {

	SpriteRenderer render;
	SpriteRenderer renderBack;

	SpriteRenderer renderUp;
	SpriteRenderer renderUpBack;

	SpriteRenderer renderDown;
	SpriteRenderer renderDownBack;

	/// <summary>
	/// Value names are used as written. The left and right 2-way kinds include the forward slot as
	/// well.
	/// </summary>
	enum connection{ none, forward, left, rigth, sideways, left2way, right2way, all3way}

	Branch branch;

	connection currentConnection;

	/// <summary>
	/// Scale vectors; an x of -1 mirrors the same sprite so it points right.
	/// </summary>
	Vector3 left = new Vector3(1,1,1);
	Vector3 right = new Vector3(-1,1,1);

	// Use this for initialization
	void Start () {

		render = gameObject.GetComponent<SpriteRenderer> ();
		renderBack = gameObject.GetComponentInChildren<YellowThing> ().GetComponent<SpriteRenderer> ();

		branch = transform.parent.GetComponent<Branch> ();

		renderDown = branch.branchDown.GetComponent<SpriteRenderer> ();
		renderDownBack = branch.branchDown.GetComponentInChildren<YellowThing> ().GetComponent<SpriteRenderer> ();
		renderUp = branch.branchUp.GetComponent<SpriteRenderer> ();
		renderUpBack = branch.branchUp.GetComponentInChildren<YellowThing> ().GetComponent<SpriteRenderer> ();

		currentConnection = connection.none;

		render.enabled = false;
		renderBack.enabled = false;
		// Only a branch grown forward shows its lower segment from the start.
		renderDown.enabled = branch.straight;
		renderDownBack.enabled = branch.straight;
		renderUp.enabled = false;
		renderUpBack.enabled = false;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	connection connectionType(){

		// Builds a bit mask of filled slots: left 1, forward 2, right 4. For example, left and
		// right filled gives 5, which is sideways.
		int alias = (branch.HasBranch (0) ? 1 : 0) + (branch.HasBranch (1) ? 2 : 0) + (branch.HasBranch (2) ? 4 : 0);

		switch (alias) {
		case 0:
			return connection.none;
		case 1:
			return connection.left;
		case 2:
			return connection.forward;
		case 3:
			return connection.left2way;
		case 4:
			return connection.rigth;
		case 5:
			return connection.sideways;
		case 6:
			return connection.right2way;
		case 7:
			return connection.all3way;
		}

		return connection.none;
	}

	public void updateConnections(){

		connection newConnection = connectionType ();

		// Returning when nothing changed keeps the randomly picked sprite from being re-rolled on
		// every growth tick.
		if (newConnection == currentConnection) {
			return;
		}

		currentConnection = newConnection;

		// The up segment shows only when the forward slot alone is filled. Any side branch hides
		// it and shows the connector instead.
		renderUp.enabled = currentConnection == connection.forward;
		renderUpBack.enabled = currentConnection == connection.forward;

		render.enabled = false;
		renderBack.enabled = false;

		if(currentConnection == connection.none || currentConnection == connection.forward){

			return;

		} else {

			render.enabled = true;
			renderBack.enabled = true;

			switch(currentConnection){

			case connection.left:

				render.sprite = branch.connectorSkin1Way[Random.Range(0,branch.connectorSkin1Way.Length)];
				// The back sprite is the one at the same index as the chosen front sprite. IndexOf
				// returns the first match, so duplicated front sprites pair with the first
				// matching back sprite.
				renderBack.sprite = branch.connectorSkin1WayBack[System.Array.IndexOf(branch.connectorSkin1Way, render.sprite)];
				gameObject.transform.localScale = left;

				break;

			case connection.left2way:

				render.sprite = branch.connectorSkin1Way[Random.Range(0,branch.connectorSkin1Way.Length)];
				renderBack.sprite = branch.connectorSkin1WayBack[System.Array.IndexOf(branch.connectorSkin1Way, render.sprite)];
				gameObject.transform.localScale = left;

				break;

			case connection.rigth:

				render.sprite = branch.connectorSkin1Way[Random.Range(0,branch.connectorSkin1Way.Length)];
				renderBack.sprite = branch.connectorSkin1WayBack[System.Array.IndexOf(branch.connectorSkin1Way, render.sprite)];
				gameObject.transform.localScale = right;

				break;

			case connection.right2way:

				render.sprite = branch.connectorSkin1Way[Random.Range(0,branch.connectorSkin1Way.Length)];
				renderBack.sprite = branch.connectorSkin1WayBack[System.Array.IndexOf(branch.connectorSkin1Way, render.sprite)];
				gameObject.transform.localScale = right;

				break;

			case connection.sideways:

				render.sprite = branch.connectorSkin2Way[Random.Range(0,branch.connectorSkin2Way.Length)];
				renderBack.sprite = branch.connectorSkin2WayBack[System.Array.IndexOf(branch.connectorSkin2Way, render.sprite)];
				gameObject.transform.localScale = left;

				break;

			case connection.all3way:

				render.sprite = branch.connectorSkin3Way[Random.Range(0,branch.connectorSkin3Way.Length)];
				renderBack.sprite = branch.connectorSkin3WayBack[System.Array.IndexOf(branch.connectorSkin3Way, render.sprite)];
				gameObject.transform.localScale = left;

				break;
			}
		}
	}
}
