/*
 * Builds a grid of Board cells centred on the origin and links each cell to its orthogonal
 * neighbours. IsStable reports whether every cell not marked empty is filled, not falling and
 * active, either for the whole grid or for one cell.
 */
using UnityEngine;


public class GameBoard
{
	public GameBoard (int w, int h, float size)
	{
		boardWidth = w;
		boardHeight = h;
		squareSize = size;
		
		board = new Board[boardWidth, boardHeight];

		// Create a grid of unit boards
		for (int i = 0; i < boardWidth; i++)
			{
				for (int j = 0; j < boardHeight; j++)
				{
				// Centres the grid: with width 4 and size 1, the columns sit at x = -1.5, -0.5,
				// 0.5 and 1.5.
				Vector3 unitPosition = new Vector3(i - boardWidth/2.0f + 0.5f, j - boardHeight/2.0f + 0.5f, 0.0f);
				board[i, j] = new Board(new BoardPosition(i,j), unitPosition*squareSize);
				}
			}

		// Make boards aware of neighbours
		foreach (Board thisBoard in board)
				{
			// Linking runs only after every cell exists, because SetNeighbours reads the adjacent
			// entries of the array.
			SetNeighbours(thisBoard);
				}
		
	}

	public bool IsStable()
		{
		
	
				for (int i = 0; i < boardWidth; i++){
			
						for (int j = 0; j < boardHeight; j++){
				
				if(board[i,j].panel.pnd.isEmpty==true)
					continue;

								if (board[i, j].isFilled == false || board[i, j].isFalling == true || board[i, j].isActive == false)
										return false;
						}
				}

		return true;

		}

	/// <summary>
	/// x and y must lie inside the grid, since there is no bounds check.
	/// </summary>
	public bool IsStable(int x, int y)
	{
		if(board[x,y].panel.pnd.isEmpty==true)
				return true;

		if (board[x, y].isFilled == false || board[x, y].isFalling == true || board[x, y].isActive == false)
			return false;

		return true;
		
	}
	
	public void SetNeighbours (Board thisBoard)
	{
		int i = thisBoard.arrayRef[0];
		int j = thisBoard.arrayRef[1];
		
		// Diagonal links are cleared but never set, so only top, bottom, left and right get
		// filled, and edge cells leave their missing sides null.
		thisBoard.top = thisBoard.bottom = thisBoard.left = thisBoard.right = thisBoard.topLeft = thisBoard.topRight = thisBoard.bottomLeft = thisBoard.bottomRight = null;

		if (j+1 < boardHeight)
				{
			thisBoard.top = board[i,j+1];
			thisBoard.allNeighbourBoards.Add(thisBoard.top);
		}
		if (j-1 >= 0)
				{
						thisBoard.bottom = board [i, j - 1];
						thisBoard.allNeighbourBoards.Add(thisBoard.bottom);
				}
		if(i+1 < boardWidth)
				{
						thisBoard.right = board [i + 1, j];
						thisBoard.allNeighbourBoards.Add(thisBoard.right);
				}
		if(i-1 >= 0)
				{
						thisBoard.left = board [i - 1, j];
						thisBoard.allNeighbourBoards.Add(thisBoard.left);
				}


	}

	public enum States{Empty, Started, Exploding, Gravity, Playable, Changed};

		public States state;
	
	public int boardWidth;
	public int boardHeight;
	public float squareSize;
	public Board[,] board;
}
