/*
 * A piece on the board: a stone of one colour (slotNum), a rock (isHeavy), a bonus stone or a
 * multicolour stone. It glides to its board position, can be frozen by the guides and wiggles
 * when suggested. PieceDefinition is the base of the special piece scripts (Water, aTemplate1).
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePiece : MonoBehaviour
{
	public Vector3 position;
	public int slotNum = -1;
	public bool isHeavy;
	public bool isBonus;
	public int multiColor = -1;
	public PieceDefinition pd;

	bool frozen;
	float sugestionTimer;
	Vector3 baseScale;
	const float sugestionTime = 1f;
	SpriteRenderer render;

	public GameObject thisPiece
	{
		get { return gameObject; }
	}

	public bool isFrozen
	{
		get { return frozen; }
	}

	public bool isMoving
	{
		get { return (Vector2)transform.position != (Vector2)position; }
	}

	public bool isSugesting
	{
		get { return sugestionTimer > 0; }
	}

	// colour the piece counts as for a pass: its own and, when multicolour, the bonus colour
	public bool HasColor(int color)
	{
		return color >= 0 && !isHeavy && (slotNum == color || multiColor == color);
	}

	public void Freeze(bool state)
	{
		frozen = state;
	}

	public void startSugestion()
	{
		if (sugestionTimer <= 0)
			baseScale = transform.localScale;
		sugestionTimer = sugestionTime;
	}

	public void specialMe(PieceDefinition definition)
	{
		pd = definition;
		pd.extraPiecePositioning(gameObject);
		pd.onPieceCreated(this);
	}

	// shows the piece as its data says; visible false hides it (empty hole)
	public void Refresh(bool visible)
	{
		GameManager gm = JMFUtils.gm;
		if (render == null)
			render = GetComponent<SpriteRenderer>();
		render.enabled = visible;
		if (isHeavy)
			render.sprite = gm.rockSprite;
		else if (slotNum < 0)
			render.sprite = gm.randomSprite;
		else
			render.sprite = slotNum < gm.stoneSprites.Length ? gm.stoneSprites[slotNum] : null;
		BonusStones bonus = GetComponentInChildren<BonusStones>();
		if (bonus != null)
			bonus.CurrentSkin = (visible && isBonus) ? slotNum : -1;
	}

	public void MakeMulticolor(int color)
	{
		multiColor = color;
		StoneExtras extras = GetComponent<StoneExtras>();
		if (extras != null)
			extras.SetBothBonus(color);
	}

	void Update()
	{
		Vector3 pos = transform.position;
		Vector3 target = new Vector3(position.x, position.y, pos.z);
		if (pos != target)
		{
			GameManager gm = JMFUtils.gm;
			transform.position = Vector3.MoveTowards(pos, target, gm.size / gm.gemSwitchSpeed * Time.deltaTime);
		}
		if (sugestionTimer > 0)
		{
			sugestionTimer -= Time.deltaTime;
			float s = sugestionTimer > 0 ? 1f + 0.15f * Mathf.Sin((sugestionTime - sugestionTimer) * 4f * Mathf.PI) : 1f;
			transform.localScale = s * baseScale;
		}
	}
}

public class PieceDefinition : MonoBehaviour
{
	public GameObject[] skin;

	public GameManager gm
	{
		get { return JMFUtils.gm; }
	}

	// hooks a special piece script overrides; the base piece has no power and no hook action
	public virtual bool performPower(int[] arrayRef){ return false; }
	public virtual bool powerMatched(int[] posA, int[] posB, bool execute, GamePiece thisGp, GamePiece otherGp){ return false; }
	public virtual bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY){ return false; }
	public virtual void onGameStart(Board board){}
	public virtual void onPieceCreated(GamePiece gp){}
	public virtual void onPieceDestroyed(GamePiece gp){}
	public virtual void onPieceClicked(GamePiece gp){}
	public virtual void onPlayerMove(Board board){}
	public virtual void onBoardStabilize(Board board){}
	public virtual void splashDamage(Board board){}
	public virtual GameObject getSkin(int num){ return skin[num]; }
	public virtual int skinToUseDuringSpawn(int x, int y){ return 0; }
	public virtual PieceDefinition chanceToSpawnThis(int x, int y){ return null; }
	public virtual void extraPiecePositioning(GameObject thisPiece){}

	// collects the runs of same-coloured stones through (xPos, yPos) and hands them to
	// matchConditions when one of them is at least checkNum long
	public virtual void checkPattern(int xPos, int yPos, int checkNum)
	{
		Board start = gm.gameBoard.board[xPos, yPos];
		int color = start.piece.slotNum;
		List<Board> linkedX = Run(start, BoardDirection.Left, BoardDirection.Right, color);
		List<Board> linkedY = Run(start, BoardDirection.Bottom, BoardDirection.Top, color);
		if (linkedX.Count >= checkNum || linkedY.Count >= checkNum)
			matchConditions(xPos, yPos, linkedX, linkedY);
	}

	List<Board> Run(Board start, BoardDirection back, BoardDirection forward, int color)
	{
		List<Board> run = new List<Board>();
		Board b = start;
		while (b.getBoardFromDirection(back, 1) != null && Same(b.getBoardFromDirection(back, 1), color))
			b = b.getBoardFromDirection(back, 1);
		for (; b != null && Same(b, color); b = b.getBoardFromDirection(forward, 1))
			run.Add(b);
		return run;
	}

	bool Same(Board b, int color)
	{
		return !b.panel.pnd.isEmpty && b.piece.HasColor(color);
	}
}
