using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("JMF/Pieces/Water")]
public class Water : PieceDefinition {

	// Let’s you specify a power that triggers when piece are moved around on the board.
	public override bool performPower(int[] arrayRef){
		return false;
	}

	//Determines what happens when two special are swapped with each other
	public override bool powerMatched(int[] posA, int[] posB, bool execute, GamePiece thisGp, GamePiece otherGp) {
		return false;
	}

	//Let’s you specify the matching conditions of the piece. There are two type X and Y who are both independent.
	public override bool matchConditions(int x, int y, List<Board> linkedCubesX, List<Board> linkedCubesY){
		if (linkedCubesY.Count > 3 || linkedCubesX.Count > 3) {
			if (linkedCubesY.Count > 3) {
				foreach (Board curBoard in linkedCubesY) {
					curBoard.destroyBox (true);
					curBoard.getBoardFromDirection (BoardDirection.Right, 1).destroyBox (true);
				}
				gm.gameBoard.board [x, y].piece.specialMe (gm.pieceManager.GetComponent<Water>());
			}
			if (linkedCubesX.Count > 3) {
				foreach (Board curBoard in linkedCubesX) {
					curBoard.destroyBox (true);
					curBoard.getBoardFromDirection (BoardDirection.Top, 1).destroyBox (true);
				}
				gm.gameBoard.board [x, y].piece.specialMe (gm.pieceManager.GetComponent<Water>());
			}
			return true;
		}
return false;
	}

	public override void extraPiecePositioning(GameObject thisPiece){
	}

	IEnumerator specialFiveColored(int[] arrayRef, Board thisBd, int slotNum, float delay, bool visuals){
		yield return new WaitForSeconds (0.0f);
	}

	IEnumerator specialMergeFive(int[] posA, int[] posB, GamePiece thisGp, GamePiece otherGp, float delay){
		yield return new WaitForSeconds (0.0f);
	}

	IEnumerator doPowerMergeFiveVH(int[] posA, int[] posB, GamePiece thisGp, GamePiece otherGp, float delay){
		yield return new WaitForSeconds (0.0f);
	}

	IEnumerator doPowerMergeFiveX(int[] posA, int[] posB, GamePiece thisGp, GamePiece otherGp){
		var slotNum = otherGp.slotNum;
		yield return new WaitForSeconds (2.0f);
	}

	IEnumerator doPowerMergeFiveFive(int[] posA, int[] posB, GamePiece thisGp, GamePiece otherGp){
		yield return new WaitForSeconds (gm.gemSwitchSpeed);
	}
}
