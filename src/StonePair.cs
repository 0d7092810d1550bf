/*
 * Holds two board positions built from two pairs of x and y coordinates.
 */
using UnityEngine;

public class StonePair {

	public BoardPosition pos1;
	public BoardPosition pos2;

	public StonePair(int X1, int Y1, int X2,  int Y2){
		pos1 = new BoardPosition(X1,Y1);
		pos2 = new BoardPosition(X2,Y2);
	
	}



}
