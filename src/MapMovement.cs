/*
 * Scrolls a UI map sideways from mouse or touch drags, keeps it sliding after release, and springs
 * it back when it is pulled past the edge of the opened worlds. Start places the map on the
 * current level and may queue a move or an unlock window. Each Update frame then runs, in order: a
 * queued move, any running animation, queued windows, and finally drag input. Every setter writes
 * the same x to this RectTransform and to the OpenWorldButtons RectTransform, shifted by btOffset,
 * so both layers scroll together. GameControl.disableMapDrag is the shared input lock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Move map around, and locked areas.
/// </summary>
public class MapMovement : MonoBehaviour
{

	/// <summary>
	/// Stays 0 until Start replaces it with the map's starting x.
	/// </summary>
	int left;
	/// <summary>
	/// Start first uses this to get range = 0 - (-45900) = 45900, then overwrites it with the
	/// rounded x the map reaches after scrolling that full range.
	/// </summary>
	int right = -45900;
	int range;
	int displacement = 6;
	bool click;
	Vector3 currentPosition;
	float dragging = 1f;
	float drag;

	/// <summary>
	/// Scroll limits per world, measured leftward from left; CanMove reads the entry for the last
	/// opened world, so opening a world widens the strip that can be dragged.
	/// </summary>
	int[] worlds = new int[10];

	/// <summary>
	/// Spring-back endpoints: CanMove sets them when a drag overshoots a border (and makes them
	/// equal within range), and CoilEffect eases x toward posEnd until it makes them equal.
	/// </summary>
	float posStart;
	float posEnd;
	float xVelocity;
	float finalPosition;
	float offset;

	RectTransform rect;
	float inertia;

	Vector3 initial;
	Vector3 final;

    LevelButton[] levels;

	GameObject openWorldButtons;
	RectTransform buttonsRect;

	Vector3 btOffset;

    /// <summary>
    /// Queued actions that Update runs once GameControl.levelQualityIncreased is false: a move of
    /// one level, a move plus an unlock window, or an unlock window with no move.
    /// </summary>
    bool MoveAfterPlantAnimation;
    bool ShowCrossWindowAfterPlantAnimation;
    bool ForceOpenWindow;

    private LevelIndicator indicator;

	void Awake () {
        // Searches from the parent, so buttons on sibling objects are found too.
        levels = transform.parent.GetComponentsInChildren<LevelButton>();

		// Drag stays locked until Start decides whether an animation comes first.
		GameControl.disableMapDrag = true;

		openWorldButtons = GameObject.Find("OpenWorldButtons");
		
		World.mapMovement = this;

        WorldSets.loadAllSets();

        MoveAfterPlantAnimation = GameControl.levelQualityIncreased;

        indicator = GetComponentInChildren<LevelIndicator>();

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["AfterFinish"] = (GameControl.levelQualityIncreased)?"Yes":"No";
        parameters["Level"] = GameControl.currentLevel;
        parameters["Gold"] = Account.Balance;
        parameters["Seeds"] = SackOfSeeds.AmountOfSeeds;
        parameters["Current World"] = World.LevelToWorld()+1;
        parameters["Orientation"] = (GameControl.IsLandScape) ? "LandScape" : "Portrait";
        GameControl.trackLevelInfo(GameControl.EventType.LevelMapScreen, parameters, 0);
	}

    /// <summary>
    /// Only one of these is acted on per frame, in this order of priority; Update clears all three
    /// when moveTimer reaches 1.
    /// </summary>
    private bool ToNextLevel, ToNextCross, FromCrossToLevel;

    private int moveMapToLevel = -1; 
    private int moveMapToCross = -1;
    /// <summary>
    /// -1 means idle; MoveMapAnimation resets it to 0 and Update adds deltaTime, so every animation
    /// lasts about one second.
    /// </summary>
    private float moveTimer = -1f;

	// Use this for initialization
	void Start () {
        if (!Account.OneTimeClaim && GameControl.currentLevel == GameControl.ClaimGoldenLevel)
        {
            GameControl.internalStore.gameObject.SetActive(true);
            GameControl.internalStore.OpenGotGolden();
        }


		GameControl.audioPlayer.loadLobby();

		// In portrait the button layer sits 600 units to the right of the map.
		btOffset = (GameControl.IsLandScape)? Vector3.zero: new Vector3(600f, 0, 0);

		range = left-right;
		
		rect = gameObject.GetComponent<RectTransform>();
		buttonsRect = openWorldButtons.GetComponent<RectTransform>();
		
		initial = rect.localPosition;

        Vector3 end = initial;
        end.x -= range;
        // Runs while left is still 0, so the far end is exactly 45900 units left of the start.
        final = end;
		
		left = Mathf.RoundToInt(initial.x);
		right = Mathf.RoundToInt(final.x);
		
		offset = 100f;
		
		//If we are going to a new level, move map to the next level
		
        if (!World.IsOpen((GameControl.currentLevel - 1) / 13))
        {
			//move first level to new world, and make it outside cross
            moveMapToLevel = 13 + 13 * World.LastOpenned();
            // The current level's world ((currentLevel - 1) / 13, so level 14 gives world 1) is
            // not open. The map is parked on the cross level that ends the last open world, e.g.
            // 13 + 13 * 1 = 26, and the unlock window opens on the next Update.
            SetMapPosition(moveMapToLevel);

            ForceOpenWindow = true;
        }
        else
        {
            moveMapToLevel = GameControl.currentLevel;
            SetMapPosition(GameControl.currentLevel);


            // Every 13th level (13, 26, ...) is a world cross.
            bool cross = (GameControl.currentLevel % 13 == 0);

            bool levelStarted = GameControl.LevelStatus(GameControl.currentLevel) > 0;

            
            if (cross && levelStarted)
            {
                // Level 26 gives world 2, the world the cross leads into; level 130 leads to none.
                int wid = GameControl.currentLevel / 13;
                if (wid < 10 && !World.IsOpen(wid))
                {
                    // The plain move is swapped for a move onto the cross plus the unlock window.
                    MoveAfterPlantAnimation = false;
                    ShowCrossWindowAfterPlantAnimation = true;
                }
            }
        }


        indicator.SetToLevel(GameControl.NextPlayableLevel());

		//prepare for map movement
		worlds[0] = 3000;
		// The last world may scroll over the whole range: 45900.
		worlds[9] = left - right;
		
		for (int w=1; w<9; w++)
		{
			// With range 45900, move = 4590 + 300 = 4890, so worlds[1] = 7890 (8090 in portrait)
			// and each later world adds 4890.
			int move = (left - right) / 10 + 300;
			
			worlds[w] = w*move + worlds[0];
			
			//iphone
			if (!GameControl.IsLandScape)
			{
				worlds[w] += 2*Mathf.FloorToInt(offset);
			}
		}

		if (!GameControl.levelQualityIncreased)
		{
            GameControl.disableMapDrag = false;    
		}

        GameControl.CheckRateUsShow();
	}

	void Update () {
        if (GameControl.levelQualityIncreased == false && MoveAfterPlantAnimation)
        {
            MoveAfterPlantAnimation = false;
            // Slides from the current level to the next one.
            MoveMapAnimation(GameControl.currentLevel);
            
            click = false;
            return;
        }

        if (ToNextLevel || ToNextCross || FromCrossToLevel)
        {
            // Mathf.Lerp clamps t to 1, so the last frame may pass 1 without overshooting the
            // target.
            moveTimer += Time.deltaTime;

            if (ToNextLevel)
            {
                MoveMapToNextLevel(moveMapToLevel, moveTimer);
            }
            else if (ToNextCross)
            {
                MoveMapFromLevelToWorldCross(moveMapToLevel, moveMapToCross, moveTimer);
            }
            else if (FromCrossToLevel)
            {
                MoveMapFromWorldCrossToLevel(moveMapToCross, moveMapToLevel, moveTimer);
            }

            if (moveTimer >= 1)
            {
                moveTimer = -1f;
                GameControl.disableMapDrag = false;

                if (GameControl.levelMapAnimationOnly)
                {
                    GameControl.levelMapAnimationOnly = false;

                    // Checked before the flags are cleared below; only a move between levels goes
                    // on to load the next playable level.
                    if (ToNextLevel)
                    {
                        LoadNextLevel(GameControl.NextPlayableLevel());
                    }
                }

                ToNextLevel = false;
                ToNextCross = false;
                FromCrossToLevel = false;
            }
      
            click = false;
            return;
        }
        else
        {
            if (ShowCrossWindowAfterPlantAnimation && !GameControl.levelQualityIncreased)
            {
                ShowCrossWindowAfterPlantAnimation = false;
                // Starting one level back makes the one-level move end on the cross itself.
                MoveMapAnimation(GameControl.currentLevel - 1);
                World.unlockWindow.OpenWindow();
                click = false;
                return;
            }

            if (ForceOpenWindow)
            {
                ForceOpenWindow = false;
                World.unlockWindow.OpenWindow();
            }
        }

        // While locked, the drag state is reset and the pointer is tracked, so the next unlocked
        // frame does not jump by a stale delta.
        if (GameControl.disableMapDrag)
		{
			click = false;
			drag = 0f;
			posStart = 0f;
			posEnd = 0f;
			
			currentPosition = Input.mousePosition;
			return;
		}
		
		
		//only enable drag when button is down
		if (Input.GetMouseButtonDown(0))
		{
			click = true;
			drag = 0;
			inertia = 0f;
			
			currentPosition = Input.mousePosition;
		}
		
		if (Input.GetMouseButtonUp (0))
		{
			click = false;
		}
		
		if (!click)
		{
			//inertia slide
			if (inertia != 0f)
			{
				// Coasting after release; CanMove is called without overshoot, so the slide ends at
				// the border instead of springing.
				Vector3 pos = rect.localPosition;

				float xChange = pos.x + inertia*Time.deltaTime;

				if (CanMove(xChange, false))
				{
					pos.x = xChange;
					rect.localPosition = pos;
					buttonsRect.localPosition = pos + btOffset;
				}
				else inertia = 0f;

				// Keeps a (1 - deltaTime) share each frame, e.g. 750 becomes about 738 at 60 fps.
				inertia = Mathf.Lerp(inertia, 0f, Time.deltaTime);
			}
			//not touching, and sliding has stopped, verify border coil effect
			else
			{
				//smooth move
				if (posStart != posEnd)
				{
					// Runs only once the slide has stopped and a drag left an overshoot pending.
					CoilEffect();
				}
			}
		}
		
		if (click)
		{
			float mouseX = Input.mousePosition.x;
			
			//change variance in drag
			drag = mouseX - currentPosition.x;
			// Speed in units per second, e.g. a 12-unit move in a 0.016 s frame gives 750.
			inertia = drag / Time.deltaTime;
			
			currentPosition = Input.mousePosition;
			
			Vector3 pos = rect.localPosition;
			float xChange = pos.x + drag;

			if (CanMove(xChange))
			{
				pos.x = xChange;
				rect.localPosition = pos;
				buttonsRect.localPosition = pos + btOffset;
			}
		}
	}

    /// <summary>
    /// Loads through every button whose level matches levelId; none is loaded if no button matches.
    /// </summary>
    public void LoadNextLevel(int levelId)
    {
        foreach (LevelButton button in levels)
        {
            if (button.level == levelId)
            {
                button.LoadLevel();
            }
        }
    }

	public void SetMapToInitial()
	{
		Vector3 pos = initial;
		
		if (!GameControl.IsLandScape)
		{
			pos.x -= offset;
		}
		
		rect.localPosition = pos;
		buttonsRect.localPosition = pos + btOffset;
	}
	
	public void SetMapToEnd()
	{
		Vector3 pos = initial;

		pos.x = right;
		
		rect.localPosition = pos;
		buttonsRect.localPosition = pos + btOffset;
	}
	
	public void SetMapToPosition(float pos)
	{
		Vector3 np = initial;

		np.x = pos;
		
		rect.localPosition = np;
		buttonsRect.localPosition = np + btOffset;
	}
	
	public void SetMapToLevel(int levelId)
	{
        Vector3 np = initial;
        float iposX = 100f;
        if (!GameControl.IsLandScape)
        {
            iposX = -420;
        }

        // Levels are placed at 100 (landscape) or -420 (portrait) from the stored level position.
        np.x = World.levelPosition[levelId] + iposX;

		rect.localPosition = np;
		buttonsRect.localPosition = np + btOffset;
	}
	
	public void SetMapToWorldCross(int worldId)
	{
		Vector3 np = initial;
		
		np.x = -World.openWorld[worldId].crossPosition.x;
		
		if (!GameControl.IsLandScape)
		{
			np.x -= 4*offset;
		}
		
		rect.localPosition = np;
		buttonsRect.localPosition = np + btOffset;
	}
	
	//equal position relative to level distance
	public void SetMapPosition (int currentLevel)
	{
		// Numbers outside 1..130 leave the map where it is. In landscape, level 3 goes to the
		// start, 128 to the end, and 50 onto its own position.
		if (currentLevel >= 1 && currentLevel <= 130) 
		{
			int high = 127, low = 4;
			
			if (!GameControl.IsLandScape)
			{
				high = 128;
				low = 2;
			}
			
			int pos = Mathf.Clamp(currentLevel, low, high);

			if (currentLevel < low)
			{
				SetMapToInitial();
			}
			else if (currentLevel > high)
			{
				SetMapToEnd();
			}
			else
			{
				SetMapToLevel(pos);
			}
		}
	}

    /// <summary>
    /// Same bounds as SetMapPosition: at these levels the map is pinned to an end, so
    /// MoveMapToNextLevel does nothing.
    /// </summary>
    private bool AtBorders(int level)
    {
        int high = 127, low = 4;
        
        if (!GameControl.IsLandScape)
        {
            high = 128;
            low = 2;
        }

        return level < low || level > high;
    }
	
	/// <summary>
	/// Decides whether x = pos is allowed. It must lie at least offset (100) inside left, and it
	/// must not pass the limit of the last opened world. With overShoot, a drag up to coilExtra
	/// past either limit is still allowed and a spring-back to the limit is queued.
	/// </summary>
	bool CanMove(float pos, bool overShoot = true)
	{
		int worldId = World.LastOpenned();
		int lastLeft = left - worlds[worldId];
		
		bool first = (pos + offset <= left);
		
		if (overShoot && !first)
		{
			if (pos + offset <= left + coilExtra)
			{
				first = true;
				posStart = pos;
				posEnd = left - offset;
				return true;
			}
		}
		
		bool second = (pos - offset >= lastLeft);
		
		if (worldId <9)
		{
			if (GameControl.IsLandScape)
			{
				second = (pos - offset >= lastLeft);

				if (overShoot && !second  && (pos - offset >= lastLeft - coilExtra))
				{
					second = true;
					posStart = pos;
					posEnd = lastLeft + offset;
					return true;
				}
			}
			else
			{
				second = (pos + 4*offset>= lastLeft);
				
				if (overShoot && !second && (pos + 4*offset>= lastLeft - coilExtra))
				{
					second = true;
					posStart = pos;
					posEnd = lastLeft - 4*offset;
					return true;
				}
			}
		}
		else
		{
			// With world 9 open, the map may reach the far end of the whole range.
			second = pos >= right;
		}
		
		// Within range, no spring-back stays pending.
		if (first && second) posStart = posEnd;
		return first && second;
	}
	
    /// <summary>
    /// Extra units a drag may pass the world limit before being refused.
    /// </summary>
    float coilExtra = 200f;
    float coilDrag = 0.3f;
    float smoothTime = 0.015f;

    public void MoveMapToNextLevel (int levelId, float t)
    {
        if (AtBorders(levelId))
        {
            return;
        }

        Vector3 np = initial;
        float iposX = 100f;
        if (!GameControl.IsLandScape)
        {
            iposX = -420;
        }


        // Moves from levelId toward levelId + 1 as t goes from 0 to 1.
        np.x = Mathf.Lerp(World.levelPosition[levelId] + iposX, World.levelPosition[levelId + 1] + iposX, t);
        rect.localPosition = np;
        buttonsRect.localPosition = np + btOffset;
    }

    public void MoveMapFromLevelToWorldCross(int levelId, int worldId, float t)
    {
        Vector3 np = initial;
        float iposX = 100f;
        if (!GameControl.IsLandScape)
        {
            iposX = -420;
        }

        // Same target x as SetMapToWorldCross.
        float wposX = -World.openWorld[worldId].crossPosition.x;
		
        if (!GameControl.IsLandScape)
        {
            wposX -= 4 * offset;
        }


        np.x = Mathf.Lerp(World.levelPosition[levelId] + iposX, wposX, t);
        rect.localPosition = np;
        buttonsRect.localPosition = np + btOffset;
    }


    public void MoveMapFromWorldCrossToLevel(int worldId, int levelId, float t)
    {
        Vector3 np = initial;
        float iposX = 100f;
        if (!GameControl.IsLandScape)
        {
            iposX = -420;
        }

        float wposX = -World.openWorld[worldId].crossPosition.x;

        if (!GameControl.IsLandScape)
        {
            wposX -= 4 * offset;
        }


        np.x = Mathf.Lerp(wposX, World.levelPosition[levelId] + iposX, t);
        rect.localPosition = np;
        buttonsRect.localPosition = np + btOffset;
    }

    public void MoveMapCross(int cross, float delay)
    {
		// Moves from the level to the cross now, then from the cross to the first level of the
		// world after delay.
		MoveMapAnimation(moveMapToLevel, cross);
		doAfterOpenWorldMove(delay);
    }

	public void doAfterOpenWorldMove(float delay)
	{
		StartCoroutine(doDelayMove(delay, true));
	}

	IEnumerator doDelayMove(float delay, bool crossToLevel = false)
	{
		yield return new WaitForSeconds(delay);
		
		moveMapToCross = World.LastOpenned();
		// The first level of the newest world, e.g. cross 2 gives level 27.
		moveMapToLevel = 13 * moveMapToCross + 1;
        
		MoveMapAnimation(moveMapToLevel, moveMapToCross, crossToLevel);
	}

    public void MoveMapAnimation(int level, int cross = -1, bool crossToLevel = false)
    {
        GameControl.disableMapDrag = true;
        moveMapToLevel = level;
        moveTimer = 0f;

        // Cross 0 or -1 both choose a move between levels.
        if (cross > 0)
        {
            moveMapToCross = cross;
            if (!crossToLevel)
                ToNextCross = true;
            else
            {
                FromCrossToLevel = true;
            }
        }
        else
        {
            ToNextLevel = true;
        }
    }

    void CoilEffect()
	{
		float diff = Mathf.Abs(posStart - posEnd);
		// posStart still holds the x of the overshoot, so this only ends a spring-back that
		// started within 0.1 of its target.
		if (diff < 0.1f)
		{
			posStart = posEnd;
			SetLevel(posEnd);
			return;
		}
		
		
		// SmoothDamp with smoothTime 0.015 covers most of the gap within a few frames.
		float pos = Mathf.SmoothDamp(GetLevel(), posEnd, ref xVelocity, smoothTime);
		
		if (Mathf.Abs(xVelocity) > 0.1f)
		{
			SetLevel(pos);
		}
		else
		{
			// Once the speed falls to 0.1 or below, x snaps to the target and making posStart
			// equal posEnd stops further calls.
			posStart = posEnd;
			SetLevel(posEnd);
			return;
		}
	}

	float GetLevel()
	{
		return rect.localPosition.x;
	}

	void SetLevel(float newX)
	{
		Vector3 pos = rect.localPosition;
		pos.x = newX;
		
		rect.localPosition = pos;
		
		this.buttonsRect.localPosition = pos + btOffset;
	}
}
