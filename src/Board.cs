/*
 * The board framework the gameplay is built on: the shared GameManager reference, board
 * positions and directions, and the board cell with its panel (normal, locked or empty hole)
 * and the piece standing on it.
 */
using UnityEngine;
using System.Collections.Generic;

public static class JMFUtils
{
	public static GameManager gm;
	public static VisualManager vm;
}

public class BoardPosition
{
	public int x;
	public int y;

	public BoardPosition(int X, int Y)
	{
		x = X;
		y = Y;
	}

	public BoardPosition(float X, float Y)
	{
		x = Mathf.RoundToInt(X);
		y = Mathf.RoundToInt(Y);
	}

	public bool Equal(BoardPosition other)
	{
		return other != null && other.x == x && other.y == y;
	}
}

public enum BoardDirection { Top, Bottom, Left, Right, TopLeft, TopRight, BottomLeft, BottomRight }

public class PanelDefinition
{
	public bool isEmpty;
	public bool isLocked;
}

public class BoardPanel
{
	public PanelDefinition pnd = new PanelDefinition();
	// the lock drawn in front of a locked stone
	public GameObject frontPanel;

	public bool IsEmptyType()
	{
		return pnd.isEmpty;
	}

	// panel digit of the cell code: 1 empty hole, 2 locked, 3 normal
	public int Code
	{
		get { return pnd.isEmpty ? 1 : (pnd.isLocked ? 2 : 3); }
	}
}

public class Board
{
	public int[] arrayRef;
	public Vector3 position;
	public Board top, bottom, left, right, topLeft, topRight, bottomLeft, bottomRight;
	public List<Board> allNeighbourBoards = new List<Board>();
	public BoardPanel panel = new BoardPanel();
	public GamePiece piece;

	public Board(BoardPosition pos, Vector3 localPos)
	{
		arrayRef = new int[]{pos.x, pos.y};
		position = JMFUtils.gm.transform.TransformPoint(localPos);
	}

	public bool isFilled
	{
		get { return piece != null; }
	}

	public bool isFalling
	{
		get { return piece != null && piece.isMoving; }
	}

	public bool isActive
	{
		get { return !panel.pnd.isEmpty; }
	}

	// a stone that gravity moves: on a normal panel and not a rock
	public bool IsMovable
	{
		get { return !panel.pnd.isEmpty && !panel.pnd.isLocked && piece != null && !piece.isHeavy; }
	}

	public void destroyBox(bool visuals)
	{
		JMFUtils.gm.DestroyPiece(this, visuals);
	}

	public Board getBoardFromDirection(BoardDirection dir, int n)
	{
		int dx = (dir == BoardDirection.Left || dir == BoardDirection.TopLeft || dir == BoardDirection.BottomLeft) ? -1 :
			(dir == BoardDirection.Right || dir == BoardDirection.TopRight || dir == BoardDirection.BottomRight) ? 1 : 0;
		int dy = (dir == BoardDirection.Bottom || dir == BoardDirection.BottomLeft || dir == BoardDirection.BottomRight) ? -1 :
			(dir == BoardDirection.Top || dir == BoardDirection.TopLeft || dir == BoardDirection.TopRight) ? 1 : 0;
		int x = arrayRef[0] + dx * n;
		int y = arrayRef[1] + dy * n;
		if (JMFUtils.gm.IsOffLimits(x, y))
			return null;
		return JMFUtils.gm.gameBoard.board[x, y];
	}
}
