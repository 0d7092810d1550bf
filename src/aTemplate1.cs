using UnityEngine;
using System.Collections.Generic;

//After making a new script remove the lowercase "a" from the front of this file name & class name.
//You can name this whatever you want but you need to remove the "a" at the start of the name.

public class aTemplate1 : PieceDefinition {

	public aTemplate1(){
	}

	public override bool performPower(int[] arrayRef){
		return false;
	}

	//Determines what happens when two special are swapped with each other
	public override bool powerMatched(int[] posA, int[] posB, bool execute, GamePiece thisGp, GamePiece otherGp) {
		return false;
	}

	//Matching conditions tells the game what to look for when clicking on a piece. Here is where you coud specify conditions for getting simple hand specials and such
	public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY){
		return false;
	}

	//Runs at the start of each new game. Board is pass so you know from here what piece is automatically placed on the board if there are more than one type of piece
	public override void onGameStart(Board board){
	}

	//Application listens for any changes to the board. When something is changed it runs this havingn passed the gameobject with the piece on it.
	public override void onPieceCreated(GamePiece gp){
	}

	//Runs when a peice has been taken off the board. When matched or a special is used this will run. Passes the gameobject that was removed.
	public override void onPieceDestroyed(GamePiece gp){
	}

	//Runs when a piece is clicked/tapped/swapped. Usually used for UI updates.
	public override void onPieceClicked(GamePiece gp){
	}

	//Runs after a move is made and the board is completely again having no pieces fallig.
	public override void onPlayerMove(Board board){
	}


	//This is like onPlayerMove but will run not the player makes a move. Ex: The player swaps two pieces and the highlight on the timers is blue till the pieces stop falling then it will turn blue.
	public override void onBoardStabilize(Board board){
	}

	//Level lets you specify "splash" and type to give bonus moves to pieces matched that have not been damaged
	public override void splashDamage(Board board) {
	}

	//Application looks at the 5 skins from the inspector to know what to pass to each piece when objects are spawned
	public override GameObject getSkin(int num){
		return skin [num];
	}

	//Level lets you take condition to native pieces of special pieces. This is similar to the 'OnPieceCreate' this is just about the creation of the native skins.
	public override int skinToUseDuringSpawn(int x, int y){
		return 0;
	}

	//Here is where items can appear by chance. the return is the piece with the chance not the original piece. The original piece passes itself or null.
	public override PieceDefinition chanceToSpawnThis(int x, int y){
		return null;
	}

	//Lets you add extra positioning to the game object that is spawned. This is mostly for settings to apply according to the prefab, such as layer and rotation.
	public override void extraPiecePositioning(GameObject thisPiece){
	}

	public override void checkPattern(int xPos, int yPos, int checkNum){
		base.checkPattern(xPos, yPos, checkNum);
	}
}
