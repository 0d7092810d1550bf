/*
 * Holds a width-by-height grid of PieceData cells, each pairing a piece definition with an integer
 * skin; cells start out null.
 */
using UnityEngine;

public class BoardMap {

	public PieceData[,] piece;

	public BoardMap(int w, int h){
	
		piece = new PieceData[w,h];
	
	}



}

/// <summary>
/// Piece data.
/// 
/// </summary>
public class PieceData
{
	public int skin;
	public PieceDefinition type;

	public PieceData(){

	}

	public PieceData(PieceDefinition t, int s){
		skin = s;
		type = t;

	}
}
