/*
 * The gameplay. Awake builds the level of GameControl.currentLevel: the board from its cell codes,
 * the passes between the cells, the seed, the garden bed and the plant, and resets the level state
 * in GameControl. Play begins when the start window closes. A swipe swaps two stones and stands
 * only when it makes a new pair; the plant then grows through the pairs by itself while the board
 * state goes check -> growth (-> explode for a plant loop). The level ends when the plant reaches
 * the garden bed or the moves run out. Boosters act on tapped cells. In the editor the board keeps
 * its codes and taps paint cells.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shares itself as JMFUtils.gm, and the board, passes and plant it builds with the rest of the
/// gameplay; GameControl holds the level state it reads and writes.
/// </summary>
public class GameManager : MonoBehaviour
{
	public bool editorScene;
	public GameObject branchPrefab;
	public GameObject stonePrefab;
	public Sprite[] stoneSprites;
	public Sprite rockSprite;
	public Sprite lockSprite;
	public Sprite randomSprite;
	public GameObject matchPrefab;
	public GameObject seed;
	public GameObject Exit;
	public GameObject boardBackground;
	public GameObject pieceManager;
	public AnimScript animScript;
	public Canvas GameUICanvas1, GameUICanvas2, GameUIUpCanvas, GameUIPowerbarCanvas;
	public Canvas GameUIBarStar1, GameUIBarStar2, GameUIBarStar3;
	public GameObject endWindow;
	public GameObject failWindow;
	public NoMoreMovesDialog noMoreMovesDialog;
	public FinalPlant finalPlant;

	/// <summary>
	/// Cell spacing in world units; it also sets the swipe threshold (half a cell), gap positions
	/// and camera offsets.
	/// </summary>
	public float size = 4f;
	public float gemSwitchSpeed = GameControl.gemSwitchSpeed;
	/// <summary>
	/// Seconds without a touch before Suggest shows a hint.
	/// </summary>
	public float timeToSugestion = GameControl.timeToSugestion;
	public bool allowSugestions = true;

	public GameBoard gameBoard;
	public Passes passes;
	public Plant plant;
	public BoardPosition entry;
	public BoardPosition exit;
	public BoardPosition plantExit;
	public int boardWidth;
	public int boardHeight;
	public float camera9x16;
	public bool isPTI;
	public bool noMoreMoves;
	public bool isPlaying;
	/// <summary>
	/// Counts swipes that were reverted for making no new pair.
	/// </summary>
	public int NumberOfInvalidMoves;

	float currentHeight;
	bool busy;
	float idleTimer;
	/// <summary>
	/// Steps still to be applied by StepValue; isBusy and CheckEnd wait for both counters to reach
	/// zero.
	/// </summary>
	int pendingMoves;
	int pendingLimit;
	Board touchBoard;
	Vector3 touchStart;
	bool swiped;
	OrderManager orders;

	public float CurrentHeight
	{
		get { return currentHeight; }
	}

	// camera height that shows the bottom of the board (at most 9 rows of it)
	public float BasePosition
	{
		// For example, with 12 rows and size 4 the result is (9 - 12) * 4 / 2 = -6, i.e. 6 units
		// below the board's centre; with 7 rows the offset is 0.
		get { return transform.position.y + (Mathf.Min(boardHeight, 9) - boardHeight) * size / 2f; }
	}

	public bool isBusy
	{
		// busy covers the Swipe and Settle coroutines; the counters cover delayed move and limit
		// changes.
		get { return busy || pendingMoves != 0 || pendingLimit != 0; }
	}

	void Awake()
	{
		// Set before LoadLevel, because Board's constructor and getBoardFromDirection read
		// JMFUtils.gm.
		JMFUtils.gm = this;
		orders = GetComponent<OrderManager>();
		if (editorScene)
		{
			GameControl.usingEditor = true;
			// In the editor the level map is loaded here and currentLevel is clamped into
			// 1..CountLevels, so Getlevel gets a valid index.
			GameControl.LoadLevelMap();
			GameControl.currentLevel = Mathf.Clamp(GameControl.currentLevel, 1, GameControl.levels.CountLevels());
		}
		LoadLevel();
		// In the editor no plant is seeded yet; ActivateRandom does it, and Update does not start
		// play while plant is null.
		if (!GameControl.usingEditor)
		{
			SeedPlant();
			GameControl.audioPlayer.loadBGM();
		}
	}

	void LoadLevel()
	{
		Levels lv = GameControl.levels;
		string[] rows = lv.Getlevel(GameControl.currentLevel);
		boardWidth = lv.boardWidth;
		boardHeight = lv.boardHeight;
		// The entry lies on the bottom row (y 0) and the exit on the top row.
		entry = new BoardPosition(lv.entry, 0);
		exit = new BoardPosition(lv.exit, boardHeight - 1);
		plantExit = exit;
		camera9x16 = lv.cameraSize;

		GameControl.gameEnd = false;
		GameControl.levelCompleted = false;
		GameControl.ordersCompleted = false;
		GameControl.levelQuality = 0;
		GameControl.levelQualityIncreased = false;
		GameControl.Init(GameControl.Gold, 0, 0, 0, lv.strength, 0f);
		GameControl.MovesLimitInit(lv.moves);
		GameControl.Required = lv.strength;
		GameControl.Stones = lv.stones;
		GameControl.useOrders = lv.useOrders;
		GameControl.useProducts = lv.useProducts;
		GameControl.mineralsOrder = lv.mineralsOrder;
		GameControl.fertilizersOrder = lv.fertilizersOrder;
		GameControl.watersOrder = lv.watersOrder;
		GameControl.mineralsCount = 0;
		GameControl.fertilizersCount = 0;
		GameControl.watersCount = 0;
		GameControl.maxAtBoard = lv.maxAtBoard;
		GameControl.movesToFirstShow = lv.movesToFirstShow;
		GameControl.movesToApear = lv.movesToApear;
		GameControl.orderType = (GameControl.OrderType)lv.orderType;
		GameControl.levelType = (GameControl.LevelType)lv.levelType;
		GameControl.currentLevelType = GameControl.levelType;
		GameControl.productsPerApear = lv.productsPerApear;
		GameControl.failOrders = false;
		GameControl.procesingOrders = false;
		GameControl.numberOfActiveProducts = 0;
		GameControl.activeBooster = GameControl.BoosterType.none;
		GameControl.activeRackPiece = new BoardPosition(-1, -1);
		GameControl.blockPieceMovement = false;
		// The board state stays none until a Grow sets check and growth.
		GameControl.SetBoardNone();

		gameBoard = new GameBoard(boardWidth, boardHeight, size);
		passes = new Passes(boardWidth, boardHeight);
		for (int y = 0; y < boardHeight; y++)
		{
			// A row holds cells separated by '/'. For example, "31/38/19" gives codes 31, 38 and
			// 19; rows[0] is board row y 0.
			string[] cells = rows[y].Split('/');
			for (int x = 0; x < boardWidth; x++)
				SetCell(gameBoard.board[x, y], int.Parse(cells[x]));
		}
		// Run after every cell is set, since it reads every panel's lock.
		UpdateKeyLevel();
		// Pairs already present at start are marked here without scoring, so a first swipe only
		// counts pairs it creates.
		UpdatePasses();

		// The seed sits one cell below the entry gap and the exit marker one cell above the exit
		// gap.
		seed.transform.position = GapPosition(entry) + new Vector3(0f, -size, 0f);
		Exit.transform.position = GapPosition(exit) + new Vector3(0f, size, 0f);
		boardBackground.transform.localScale = new Vector3(lv.scale, lv.scale, 1f);
		Camera.main.orthographicSize = camera9x16;
		SetBoardHeight(0);
	}

	void SeedPlant()
	{
		GameObject g = new GameObject("plant");
		g.transform.parent = transform;
		plant = g.AddComponent<Plant>();
		plant.branchPrefab = branchPrefab;
		plant.seed(gameBoard, entry, 0, true);
		plant.SleepPlant();
	}

	void UpdateKeyLevel()
	{
		GameControl.hasKeyInLevel = false;
		foreach (Board b in gameBoard.board)
			GameControl.hasKeyInLevel |= b.panel.pnd.isLocked;
	}

	#region Cells

	public Board iBoard(BoardPosition pos)
	{
		return gameBoard.board[pos.x, pos.y];
	}

	public bool IsOffLimits(int x, int y)
	{
		return x < 0 || y < 0 || x >= boardWidth || y >= boardHeight;
	}

	// the cell code: panel digit * 10 + piece digit (0..7 colour, 8 random, 9 rock)
	public int GetPiece(BoardPosition pos)
	{
		Board b = iBoard(pos);
		// For example, a normal panel with colour 3 gives 33, a locked rock 29, and an unresolved
		// random stone on an empty hole 18.
		int digit = b.piece.isHeavy ? 9 : (b.piece.slotNum < 0 ? 8 : b.piece.slotNum);
		return b.panel.Code * 10 + digit;
	}

	public Board BoardAt(Vector3 world)
	{
		Vector3 local = transform.InverseTransformPoint(world);
		// With 7 columns and size 4, a local x of 1 gives floor(0.25 + 3.5) = 3; anything outside
		// the board gives null.
		int x = Mathf.FloorToInt(local.x / size + boardWidth / 2f);
		int y = Mathf.FloorToInt(local.y / size + boardHeight / 2f);
		return IsOffLimits(x, y) ? null : gameBoard.board[x, y];
	}

	// middle of the gap at the right of a cell, where a vertical pass lies
	Vector3 GapPosition(BoardPosition pos)
	{
		return iBoard(pos).position + new Vector3(size / 2f, 0f, 0f);
	}

	void SetCell(Board b, int code)
	{
		// Code 23 gives a locked panel with colour 3, and code 15 gives an empty hole.
		int digit = code % 10;
		b.panel.pnd.isEmpty = code / 10 == 1;
		b.panel.pnd.isLocked = code / 10 == 2;
		// Repainting in the editor reuses the cell's existing piece.
		if (b.piece == null)
			b.piece = NewPiece(b, b.position);
		GamePiece p = b.piece;
		p.isHeavy = digit == 9;
		p.isBonus = false;
		// A rock (9) gets -1; a random stone (8) keeps -1 in the editor or on an empty hole,
		// otherwise it rolls 0..Stones-1 because the upper bound of Random.Range is exclusive; any
		// other digit is the colour itself.
		p.slotNum = (digit == 9 || (digit == 8 && (GameControl.usingEditor || b.panel.pnd.isEmpty))) ? -1 : (digit == 8 ? Random.Range(0, GameControl.Stones) : digit);
		p.Refresh(!b.panel.pnd.isEmpty);
		// The lock is created only once per cell; a cell painted as not locked loses any lock it
		// had.
		if (b.panel.pnd.isLocked && b.panel.frontPanel == null)
		{
			b.panel.frontPanel = new GameObject("lock");
			b.panel.frontPanel.AddComponent<SpriteRenderer>().sprite = lockSprite;
			b.panel.frontPanel.transform.position = b.position + new Vector3(0f, 0f, -0.5f);
			b.panel.frontPanel.transform.parent = transform;
		}
		else if (!b.panel.pnd.isLocked)
			Unlock(b);
	}

	void Unlock(Board b)
	{
		b.panel.pnd.isLocked = false;
		if (b.panel.frontPanel != null)
			Destroy(b.panel.frontPanel);
		b.panel.frontPanel = null;
	}

	GamePiece NewPiece(Board b, Vector3 from)
	{
		// Spawned at from, while its position is set to the cell's, so a stone created above the
		// board (see DestroyPiece) starts outside it.
		GameObject g = Instantiate(stonePrefab, from, Quaternion.identity);
		g.transform.parent = transform;
		GamePiece p = g.AddComponent<GamePiece>();
		p.position = b.position;
		p.slotNum = Random.Range(0, GameControl.Stones);
		p.Refresh(true);
		return p;
	}

	void SwapPieces(Board a, Board b)
	{
		// Both pieces take their new cell's position, so the board array and the stones stay in
		// step.
		GamePiece p = a.piece;
		a.piece = b.piece;
		b.piece = p;
		a.piece.position = a.position;
		b.piece.position = b.position;
	}

	bool Swipeable(Board b)
	{
		// Frozen stones, such as those frozen on guide levels in StartPlay, cannot be swiped.
		return !b.panel.pnd.isEmpty && !b.panel.pnd.isLocked && !b.piece.isHeavy && !b.piece.isFrozen;
	}

	// removes the stone of a cell; a stone on a normal panel lets the stones above fall and a new one
	// comes in at the top of the column, a locked stone or rock is replaced in place
	public void DestroyPiece(Board b, bool visuals)
	{
		// Empty holes hold nothing to remove.
		if (b.panel.pnd.isEmpty)
			return;
		if (visuals)
			GameControl.audioPlayer.stoneExplosion.play();
		// Read before the piece is destroyed, since IsMovable looks at it.
		bool falls = b.IsMovable;
		Destroy(b.piece.gameObject);
		if (!falls)
		{
			b.piece = NewPiece(b, b.position);
			return;
		}
		int x = b.arrayRef[0];
		List<Board> column = new List<Board>();
		// Takes the destroyed cell and the movable cells above it; locked stones, rocks and holes
		// are skipped, and stones fall past them. For example, if y 2 is destroyed, y 3 is locked
		// and y 4 is normal, the column is [2, 4].
		for (int y = b.arrayRef[1]; y < boardHeight; y++)
			if (y == b.arrayRef[1] || gameBoard.board[x, y].IsMovable)
				column.Add(gameBoard.board[x, y]);
		// Each listed cell takes the stone of the next listed cell above it.
		for (int i = 0; i < column.Count - 1; i++)
		{
			column[i].piece = column[i + 1].piece;
			column[i].piece.position = column[i].position;
		}
		Board last = column[column.Count - 1];
		// The topmost listed cell gets a new stone that starts one cell above the board's top row.
		last.piece = NewPiece(last, new Vector3(last.position.x, gameBoard.board[x, boardHeight - 1].position.y + size, last.position.z));
	}

	#endregion

	#region Passes

	bool PassMatches(int x, int y, bool vertical)
	{
		// A vertical pass joins (x, y) to (x+1, y), in the gap to the right; a horizontal one
		// joins (x, y) to (x, y+1). Passes past the right or top edge never match.
		int x2 = vertical ? x + 1 : x;
		int y2 = vertical ? y : y + 1;
		if (IsOffLimits(x2, y2))
			return false;
		Board a = gameBoard.board[x, y];
		Board b = gameBoard.board[x2, y2];
		if (a.panel.pnd.isEmpty || b.panel.pnd.isEmpty)
			return false;
		// They match when, by HasColor, a has b's colour or b's multicolour.
		return a.piece.HasColor(b.piece.slotNum) || a.piece.HasColor(b.piece.multiColor);
	}

	Pass GetPass(int x, int y, bool vertical)
	{
		return vertical ? passes.v[x, y] : passes.h[x, y];
	}

	// passes that match now but are not marked yet
	int NewPairs()
	{
		// v 0 checks the vertical pass and v 1 the horizontal one.
		int count = 0;
		for (int x = 0; x < boardWidth; x++)
			for (int y = 0; y < boardHeight; y++)
				for (int v = 0; v < 2; v++)
					if (PassMatches(x, y, v == 0) && !GetPass(x, y, v == 0).IsMatch())
						count++;
		return count;
	}

	// marks the passes as they are now; returns the new pairs as {x, y, vertical}
	List<int[]> UpdatePasses()
	{
		List<int[]> added = new List<int[]>();
		for (int x = 0; x < boardWidth; x++)
			for (int y = 0; y < boardHeight; y++)
				for (int v = 0; v < 2; v++)
				{
					bool vertical = v == 0;
					Pass pass = GetPass(x, y, vertical);
					bool match = PassMatches(x, y, vertical);
					// A newly matching pass gets a marker midway between its cells, turned 90
					// degrees when horizontal.
					if (match && !pass.IsMatch())
					{
						pass.SetMatch();
						Vector3 pos = gameBoard.board[x, y].position + (vertical ? new Vector3(size / 2f, 0f, -0.5f) : new Vector3(0f, size / 2f, -0.5f));
						GameObject marker = Instantiate(matchPrefab, pos, Quaternion.Euler(0f, 0f, vertical ? 0f : 90f));
						marker.transform.parent = transform;
						pass.Add(marker);
						// The third value is 1 for a vertical pass and 0 for a horizontal one;
						// Swipe uses it to find the second cell.
						added.Add(new int[]{x, y, v == 0 ? 1 : 0});
					}
					else if (!match && pass.IsMatch())
					{
						// A pass that stopped matching loses its mark and its marker.
						pass.ResetMatch();
						pass.Destroy();
					}
				}
		return added;
	}

	#endregion

	#region Play

	void Update()
	{
		if (GameControl.usingEditor)
		{
			// A negative pieceSelected paints nothing. Values of 10 or more are full codes;
			// smaller ones are a stone digit on a normal panel, so 4 paints 34.
			if (Input.GetMouseButtonDown(0) && GameControl.pieceSelected >= 0)
			{
				Board b = BoardAt(Camera.main.ScreenToWorldPoint(Input.mousePosition));
				if (b != null)
					SetCell(b, GameControl.pieceSelected >= 10 ? GameControl.pieceSelected : 30 + GameControl.pieceSelected);
			}
			return;
		}
		if (!isPlaying)
		{
			// Play starts once a plant exists and the start window is missing or inactive.
			if (plant != null && (GameControl.startWindow == null || !GameControl.startWindow.gameObject.activeInHierarchy))
				StartPlay();
			return;
		}
		// The touch is dropped so a press made while busy cannot turn into a swipe later.
		if (busy || GameControl.gameEnd || GameControl.blockPieceMovement)
		{
			touchBoard = null;
			return;
		}
		HandleTouch();
		idleTimer += Time.deltaTime;
		// Hints are shown only while no booster is active; Suggest resets the timer.
		if (allowSugestions && idleTimer >= timeToSugestion && GameControl.activeBooster == GameControl.BoosterType.none)
			Suggest();
	}

	void StartPlay()
	{
		isPlaying = true;
		GameControl.showAds(GameControl.AdsPosition.AfterPlayButton);
		GameControl.trackLevelInfo(GameControl.EventType.StartLevel, string.Empty);
		// On guide levels every stone is frozen before the guide's first step.
		bool guide = GameControl.guide != null && GameControl.guide.IsGuideLevel;
		bool boosterGuide = GameControl.guideBoosters != null && GameControl.guideBoosters.IsBoosterLevel;
		if (guide || boosterGuide)
		{
			foreach (Board b in gameBoard.board)
				b.piece.Freeze(true);
			if (GameControl.guide != null)
				GameControl.guide.Next();
			else
				GameControl.guideBoosters.Next();
		}
		// Grows through the pairs already on the board and checks the end.
		StartCoroutine(Settle());
	}

	void HandleTouch()
	{
		Camera cam = Camera.main;
		if (Input.GetMouseButtonDown(0))
		{
			touchStart = cam.ScreenToWorldPoint(Input.mousePosition);
			touchBoard = BoardAt(touchStart);
			swiped = false;
			idleTimer = 0f;
			return;
		}
		if (touchBoard == null || !(Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)))
			return;
		Vector3 d = cam.ScreenToWorldPoint(Input.mousePosition) - touchStart;
		// The threshold is half a cell (2 units when size is 4), and only one swipe is taken per
		// press.
		if (!swiped && Mathf.Max(Mathf.Abs(d.x), Mathf.Abs(d.y)) >= size / 2f)
		{
			swiped = true;
			// The larger axis wins: a drag of (3, -1) is Right.
			BoardDirection dir = Mathf.Abs(d.x) > Mathf.Abs(d.y) ? (d.x > 0 ? BoardDirection.Right : BoardDirection.Left) : (d.y > 0 ? BoardDirection.Top : BoardDirection.Bottom);
			Board other = touchBoard.getBoardFromDirection(dir, 1);
			// While a booster is active swipes are ignored; its target comes from a tap.
			if (other != null && GameControl.activeBooster == GameControl.BoosterType.none && Swipeable(touchBoard) && Swipeable(other))
				StartCoroutine(Swipe(touchBoard, other));
		}
		if (Input.GetMouseButtonUp(0))
		{
			// A release that never passed the threshold counts as a tap.
			if (!swiped)
				Tap(touchBoard);
			touchBoard = null;
		}
	}

	IEnumerator Swipe(Board a, Board b)
	{
		busy = true;
		// Swiping a bonus stone does not swap the two stones.
		if (a.piece.isBonus || b.piece.isBonus)
		{
			if (a.piece.isBonus && b.piece.isBonus)
			{
				// Two bonuses cancel each other and raise the moves limit by 3.
				a.piece.isBonus = b.piece.isBonus = false;
				GameControl.MovesLimit += 3;
				GameControl.Score += GameControl.scoreRate.bonusOnBonus;
				GameControl.FlyingScoreBonusActivation(GameControl.scoreRate.bonusOnBonus, a, b);
				a.piece.Refresh(true);
				b.piece.Refresh(true);
			}
			else
			{
				Board bonus = a.piece.isBonus ? a : b;
				Board stone = a.piece.isBonus ? b : a;
				bonus.piece.isBonus = false;
				bonus.piece.Refresh(true);
				// The other stone takes the bonus's colour as its multicolour; the new pairs are
				// marked but earn no pass score.
				stone.piece.MakeMulticolor(bonus.piece.slotNum);
				GameControl.Score += GameControl.scoreRate.activateBonus;
				GameControl.FlyingScoreBonusActivation(GameControl.scoreRate.activateBonus, a, b);
				UpdatePasses();
				yield return StartCoroutine(Grow(null));
			}
		}
		else
		{
			SwapPieces(a, b);
			GameControl.audioPlayer.switchSoundFx.play();
			// Waits for the swap animation before testing.
			yield return new WaitForSeconds(gemSwitchSpeed);
			// A swipe stands only if it makes at least one unmarked pair; otherwise it is swapped
			// back.
			if (NewPairs() == 0)
			{
				SwapPieces(a, b);
				NumberOfInvalidMoves++;
				GameControl.audioPlayer.badMoveSoundFx.play();
				if (GameControl.ilegitMoveExplosion)
					GameControl.Moves += 2;
				Tip(GameControl.ilegitMoveExplosion ? GameControl.amyWrongMoveTip : GameControl.amyMoveTip);
				yield return new WaitForSeconds(gemSwitchSpeed);
			}
			else
			{
				GameControl.Moves++;
				foreach (int[] p in UpdatePasses())
				{
					// For example, {2, 5, 1} (vertical) gives the second cell (3, 5), and {2, 5,
					// 0} gives (2, 6).
					int x2 = p[0] + p[2];
					int y2 = p[1] + 1 - p[2];
					GameControl.Score += GameControl.scoreRate.scorePass;
					GameControl.FlyingScoreGlossyMatches(GameControl.scoreRate.scorePass, p[0], p[1], x2, y2);
					GameControl.GlossyStone(p[0], p[1]);
					GameControl.GlossyStone(x2, y2);
				}
				GameControl.audioPlayer.matchSoundFx.play();
				// After the swap, b holds the stone that was dragged; Grow may turn it into a
				// bonus.
				yield return StartCoroutine(Grow(b));
				if (GameControl.guide != null && GameControl.guide.IsGuideLevel)
					GameControl.guide.Next();
			}
		}
		// The end is checked after every swipe, invalid ones included.
		yield return StartCoroutine(CheckEnd());
		busy = false;
	}

	// board state check (products placed), then growth until the plant and the orders rest
	IEnumerator Grow(Board moved)
	{
		GameControl.SetBoardCheck();
		// Stays one frame in the check state before growth starts.
		yield return null;
		GameControl.SetBoardGrowth();
		plant.AwakePlant();
		int count = orders.currentPieces.Count;
		while (true)
		{
			yield return null;
			// A picked-up product pauses the loop for 0.6 s before it checks again.
			if (orders.currentPieces.Count < count)
			{
				// a product was picked up: the plant pauses for it, then stops growing for this move
				count = orders.currentPieces.Count;
				yield return new WaitForSeconds(0.6f);
				continue;
			}
			count = orders.currentPieces.Count;
			// Leaves only when the plant has finished and cannot grow, no orders are being
			// processed, and the board is stable.
			if (plant.PlantFinishGrowth() && !plant.canGrow && !GameControl.procesingOrders && gameBoard.IsStable())
				break;
		}
		GameControl.Strength = plant.PlantStrength() + GameControl.BonusStrength;
		// Power is a ratio: strength 30 of 40 required gives 0.75; with nothing required it is 0.
		GameControl.Power = GameControl.Required > 0 ? (float)GameControl.Strength / GameControl.Required : 0f;
		// A move that made at least 2 new branches turns the moved stone into a bonus.
		if (moved != null && plant.newBranches >= 2)
		{
			moved.piece.isBonus = true;
			moved.piece.Refresh(true);
			GameControl.Score += GameControl.scoreRate.newBonus;
			GameControl.FlyingScoreCreateBonus(GameControl.scoreRate.newBonus, moved);
			GameControl.audioPlayer.bonusCreation.play();
			GameControl.trackLevelInfo(GameControl.EventType.BonusCreation, string.Empty);
		}
		// The loop is either the plant itself or the first branch flagged as a loop.
		Nature loop = plant.isLoop ? (Nature)plant : plant.branchList.Find(br => br.isLoop);
		if (loop != null)
		{
			// Flags are cleared first, so the nested Grow does not handle the same loop again.
			plant.isLoop = false;
			foreach (Branch br in plant.branchList)
				br.isLoop = false;
			if (Explode(loop.position2D.y))
			{
				yield return new WaitForSeconds(GameControl.lineHitDelay);
				UpdatePasses();
				// the loop would be found again before its broken branches wither: they go first
				foreach (Branch br in plant.branchList.ToArray())
					if (plant.branchList.Contains(br) && !GetPass(br.position2D.x, br.position2D.y, br.IsVertical()).IsMatch())
						br.SafeDestroy();
				// The nested Grow can find and explode another loop.
				yield return StartCoroutine(Grow(null));
			}
			isPTI = false;
		}
		GameControl.SetBoardNone();
	}

	// a plant loop destroys the stones of its row; false when the row has none to destroy
	bool Explode(int row)
	{
		isPTI = true;
		GameControl.SetBoardExplode();
		GameControl.audioPlayer.ptiEvent.play();
		GameControl.audioPlayer.lineExplosion.play();
		Tip(GameControl.amyPTITip);
		bool any = false;
		for (int x = 0; x < boardWidth; x++)
		{
			Board b = gameBoard.board[x, row];
			// Only movable stones are destroyed; locked stones and rocks in the row stay.
			if (b.IsMovable)
			{
				b.destroyBox(true);
				any = true;
			}
		}
		return any;
	}

	// after a board change without a swipe (start, boosters)
	IEnumerator Settle()
	{
		busy = true;
		UpdatePasses();
		yield return StartCoroutine(Grow(null));
		yield return StartCoroutine(CheckEnd());
		busy = false;
	}

	void Tap(Board b)
	{
		BoardPosition pos = new BoardPosition(b.arrayRef[0], b.arrayRef[1]);
		switch (GameControl.activeBooster)
		{
		case GameControl.BoosterType.Pickaxe:
			// A pickaxe on an empty hole does nothing; otherwise the cell's orders are removed
			// before the stone.
			if (b.panel.pnd.isEmpty)
				return;
			orders.RemoveAllOrders(b);
			b.destroyBox(true);
			break;
		case GameControl.BoosterType.Rack:
			if (b.panel.pnd.isEmpty || b.piece.isHeavy)
				return;
			// The first tap, or a repeat tap on the same cell, only selects; a tap on another cell
			// swaps the two stones.
			if (GameControl.activeRackPiece.x < 0 || GameControl.activeRackPiece.Equal(pos))
			{
				GameControl.activeRackPiece = pos;
				return;
			}
			GameControl.audioPlayer.hakeMoveStones.play();
			SwapPieces(iBoard(GameControl.activeRackPiece), b);
			break;
		case GameControl.BoosterType.Keys:
			// Keys act only on locked panels.
			if (!b.panel.pnd.isLocked)
				return;
			GameControl.audioPlayer.lockedPanelHitFx.play();
			Unlock(b);
			break;
		default:
			// With no booster a tap does nothing.
			return;
		}
		if (GameControl.boosterPiece != null)
			GameControl.MoveBoosterPiece(b.position, 1f, 0.2f);
		// A booster is spent after one use, and the board settles again.
		GameControl.activeBooster = GameControl.BoosterType.none;
		GameControl.activeRackPiece = new BoardPosition(-1, -1);
		StartCoroutine(Settle());
	}

	void Suggest()
	{
		idleTimer = 0f;
		foreach (Board a in gameBoard.board)
			foreach (Board b in new Board[]{a.right, a.top})
			{
				if (b == null || !Swipeable(a) || !Swipeable(b))
					continue;
				// A trial swap is undone at once; NewPairs compares against the marked passes.
				SwapPieces(a, b);
				bool legal = NewPairs() > 0;
				SwapPieces(a, b);
				if (legal)
				{
					a.piece.startSugestion();
					b.piece.startSugestion();
					// Only the first legal swap found is hinted.
					return;
				}
			}
	}

	void Tip(string tip)
	{
		if (GameControl.amy != null)
			GameControl.amy.ShowTip(tip);
	}

	#endregion

	#region End

	IEnumerator CheckEnd()
	{
		// Waits for the delayed steps, so Moves and MovesLimit hold their final values.
		while (pendingMoves != 0 || pendingLimit != 0)
			yield return null;
		if (GameControl.gameEnd)
			yield break;
		// Reaching the exit is checked first, so a last move that reaches it still wins.
		if (plant.IsExit)
			EndLevel();
		else if (GameControl.Moves >= GameControl.MovesLimit)
		{
			noMoreMoves = true;
			Finish(GameControl.EventType.FailLevelNoMoreMoves, true);
			StartCoroutine(ShowNoMoreMoves(GameControl.finalNoMoreMovesAnimTime));
		}
	}

	void EndLevel()
	{
		if (GameControl.useOrders)
			GameControl.ordersCompleted = GameControl.CollectAllOrders();
		// The level needs Power of at least requiredStage1 and, when orders are used, all of them
		// collected.
		bool strong = GameControl.Power >= GameControl.requiredStage1;
		if (strong && (!GameControl.useOrders || GameControl.ordersCompleted))
		{
			GameControl.levelCompleted = true;
			int[] finish = {0, GameControl.scoreRate.finishLevel1Star, GameControl.scoreRate.finishLevel2Star, GameControl.scoreRate.finishLevel3Star};
			// For example, quality 2 with 15 of 20 moves used adds finishLevel2Star + 5 *
			// rushPerMove; the clamp keeps the array index in 0..3.
			GameControl.Score += finish[Mathf.Clamp(GameControl.levelQuality, 0, 3)] + GameControl.scoreRate.rushPerMove * Mathf.Max(0, GameControl.MovesLimit - GameControl.Moves);
			SaveQuality();
			GameControl.audioPlayer.plantExit.play();
			Finish(GameControl.EventType.SuccessLevel, false);
			StartCoroutine(ShowWindow(endWindow, GameControl.finalAnimTime));
		}
		else
		{
			// Strong enough but with orders left fails as not all products collected; otherwise
			// the plant was too weak.
			Finish(strong ? GameControl.EventType.FailLevelNoCollectAlProduct : GameControl.EventType.FailLevelYourPlantIsTooWeek, true);
			StartCoroutine(ShowWindow(failWindow, GameControl.finalFailAnimTime));
		}
	}

	void Finish(GameControl.EventType result, bool fail)
	{
		GameControl.gameEnd = true;
		GameControl.trackLevelInfo(result, string.Empty);
		GameControl.trackLevelMoves(result.ToString());
		if (fail)
			GameControl.audioPlayer.failLevel.play();
		if (GameControl.amy != null)
			GameControl.amy.PlayFinish(fail ? 0 : GameControl.levelQuality);
		if (finalPlant != null)
			finalPlant.DoFinalPlant(GameControl.levelQuality, fail);
	}

	// the level's letter in "levelComplete" when it is better than the saved one
	void SaveQuality()
	{
		int level = GameControl.currentLevel;
		string code = PlayerPrefs.GetString("levelComplete");
		// Pads with 'X': an empty save for level 3 with 65 total levels becomes 65 'X's.
		if (code.Length < level)
			code = code.PadRight(Mathf.Max(level, GameControl.totalLevels), 'X');
		if (GameControl.levelQuality > GameControl.LevelStatus(level))
		{
			// For example, level 3 keeps characters 0-1, puts the quality letter at index 2 and
			// keeps the rest.
			code = code.Substring(0, level - 1) + GameControl.LevelQualityInChar() + code.Substring(level);
			PlayerPrefs.SetString("levelComplete", code);
			PlayerPrefs.Save();
			GameControl.levelQualityIncreased = true;
		}
	}

	IEnumerator ShowWindow(GameObject window, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (window == null)
			yield break;
		// The root is activated first, since a child cannot show under an inactive root.
		window.transform.root.gameObject.SetActive(true);
		window.SetActive(true);
	}

	IEnumerator ShowNoMoreMoves(float delay)
	{
		yield return new WaitForSeconds(delay);
		if (!noMoreMoves || noMoreMovesDialog == null)
			yield break;
		// the dialog finds the fail window while it is active, then the window waits for ShowFailDialog
		GameObject dialog = noMoreMovesDialog.gameObject;
		dialog.transform.root.gameObject.SetActive(true);
		failWindow.SetActive(true);
		dialog.SetActive(true);
		failWindow.SetActive(false);
	}

	public void PlayOn(int moves)
	{
		noMoreMoves = false;
		GameControl.gameEnd = false;
		GameControl.blockPieceMovement = false;
		noMoreMovesDialog.gameObject.SetActive(false);
		noMoreMovesDialog.transform.root.gameObject.SetActive(false);
		if (finalPlant != null && finalPlant.finalPlant != null)
			finalPlant.finalPlant.SetActive(false);
		if (GameControl.amy != null)
			GameControl.amy.PlayPlayon();
		GameControl.trackLevelInfo(GameControl.EventType.PlayOn, string.Empty);
		// Gameplay resumes with a higher limit; the end is checked again after the next swipe or
		// settle.
		GameControl.MovesLimit += moves;
	}

	public void DelayMoves(int delta)
	{
		// Raised at once, so isBusy stays true until every step has landed.
		pendingMoves += delta;
		StartCoroutine(StepValue(delta, false));
	}

	public void DelayLimit(int delta)
	{
		pendingLimit += delta;
		StartCoroutine(StepValue(delta, true));
	}

	IEnumerator StepValue(int delta, bool limit)
	{
		int step = delta > 0 ? 1 : -1;
		// For example, a delta of -3 steps by -1 three times, one step each movesIncrementDelay; a
		// delta of 0 does nothing.
		for (int i = 0; i != delta; i += step)
		{
			yield return new WaitForSeconds(GameControl.movesIncrementDelay);
			if (limit)
			{
				pendingLimit -= step;
				GameControl.MovesLimit += step;
			}
			else
			{
				pendingMoves -= step;
				GameControl.Moves += step;
			}
		}
	}

	#endregion

	#region Editor

	public void SetBoardHeight(int height)
	{
		// The height is in rows, converted to world units, and added to BasePosition for the
		// camera.
		currentHeight = height * size;
		Transform cam = Camera.main.transform;
		cam.position = new Vector3(transform.position.x, BasePosition + currentHeight, cam.position.z);
	}

	// resolves the random cells, seeds the plant and plays the edited board
	public void ActivateRandom()
	{
		// Only works before play has started.
		if (isPlaying)
			return;
		foreach (Board b in gameBoard.board)
			if (!b.panel.pnd.isEmpty && !b.piece.isHeavy && b.piece.slotNum < 0)
			{
				b.piece.slotNum = Random.Range(0, GameControl.Stones);
				b.piece.Refresh(true);
			}
		UpdateKeyLevel();
		SeedPlant();
		StartPlay();
	}

	#endregion
}
