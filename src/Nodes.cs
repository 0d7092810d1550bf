/*
 * Shows one of five node markers on a branch, chosen by which of the parent Branch's three
 * neighbouring branches are missing. nodesType packs the HasBranch results into a three-bit status
 * and maps it to a nodes value. updateNodes then turns that value into marker visibility through
 * setNodes or hideNodes. Start must run before updateNodes, because it caches the parent Branch
 * and hides every marker, which matches the default none state.
 */
using UnityEngine;

public class Nodes : MonoBehaviour {

	public GameObject headNode;
	public GameObject leftNode;
	public GameObject rightNode;
	public GameObject dualNode;
	public GameObject endNode;

	private Branch branch;

	enum nodes{
		none,
		forward,
		left,
		rigth,
		sideways,
		left2way,
		right2way,
		all3way,
		end
	}

	private nodes currentNodes; 

	private bool end;

	private Vector3 left = new Vector3(1, 1, 1);
	private Vector3 right = new Vector3(-1, 1, 1);

	void Start () {
		branch = transform.parent.GetComponent<Branch>();

		headNode.SetActive(false);
		leftNode.SetActive(false);
		rightNode.SetActive(false);
		dualNode.SetActive(false);
		endNode.SetActive(false);
	}

	/// <summary>
	/// Bits 0, 1 and 2 stand for HasBranch(0), HasBranch(1) and HasBranch(2). Being out of bounds
	/// wins over everything, then a block at 1. A present branch removes its marker: status 5
	/// (branches 0 and 2) gives forward, which shows only headNode.
	/// </summary>
	nodes nodesType(){
		int status = 0;
		status += (branch.HasBranch (0))? 1 : 0;
		status += (branch.HasBranch (1))? 2 : 0;
		status += (branch.HasBranch (2))? 4 : 0;

		if (!branch.isInBounds) return nodes.end;

		if (branch.IsBlocked (1)) {
			if (status == 0) return nodes.end;
			else return nodes.none;
		}

		switch (status) {
		case 0:
			return nodes.all3way;
		case 1:
			return nodes.right2way;
		case 2:
			return nodes.sideways;
		case 3:
			return nodes.rigth;
		case 4:
			return nodes.left2way;
		case 5:
			return nodes.forward;
		case 6:
			return nodes.left;
		case 7:
			return nodes.none;
		default:
			return nodes.none;
		}
	}

	/// <summary>
	/// Left and right together show dualNode instead of both markers; when nothing is requested,
	/// endNode is shown.
	/// </summary>
	void setNodes(bool head, bool left, bool right){
		headNode.SetActive(head);
		leftNode.SetActive(left && !right);
		rightNode.SetActive(right && !left);
		dualNode.SetActive(left && right);
		endNode.SetActive(!head && !right && !left);
	}

	void hideNodes(){
		headNode.SetActive(false);
		leftNode.SetActive(false);
		rightNode.SetActive(false);
		dualNode.SetActive(false);
		endNode.SetActive(false);
	}

	public void updateNodes(){
		if (currentNodes == nodesType ()) return;	//ya esta en el estado correcto
		currentNodes = nodesType ();
		switch (currentNodes) {
		case nodes.none:
			hideNodes ();
			break;
		case nodes.forward:
			setNodes (true, false, false);
			break;
		case nodes.left:
			setNodes (false, true, false);
			break;
		case nodes.left2way:
			setNodes (true, true, false);
			break;
		case nodes.rigth:
			setNodes (false, false, true);
			break;
		case nodes.right2way:
			setNodes (true, false, true);
			break;
		case nodes.sideways:
			setNodes (false, true, true);
			break;
		case nodes.all3way:
			setNodes (true, true, true);
			break;
		case nodes.end:
			setNodes(false, false, false);
			break;
		default:
			break;
		}
	}
}
