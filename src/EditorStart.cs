/*
 * Edits a level's settings through Selector widgets and writes them into the level store as one
 * comma-separated record. Start loads the level map and fills the selectors from the chosen level.
 * Update keeps dependent selectors consistent every frame and reloads them when the level number
 * changes. Create either builds a new record with a blank board or patches fields of the existing
 * one, then copies the order settings into GameControl.levels and reloads the LevelEditor scene.
 * The screen stays active only while GameControl.loadCreate is set, and Create clears that flag,
 * so the reloaded scene opens without it.
 */
using UnityEngine;

public class EditorStart : MonoBehaviour 
{
	public Selector level;
	public Selector width;
	public Selector height;
	public Selector entry;
	public Selector exit;
	public Selector moves;
	public Selector strength;
	public Selector stones;
	
	public Selector levelType;
	public Selector movesToFirstShow;
	public Selector movesToApear;
	public Selector maxAtBoard;
	public Selector orderType;
	public Selector mineral;
	public Selector fertilizer;
	public Selector water;
	public Selector productsPerApear;

	GameManager gm;
	bool newLevel;
	/// <summary>
	/// Level number whose data the selectors currently hold; Update compares it with level.value to
	/// notice a change.
	/// </summary>
	int levelShown=1;

	/// <summary>
	/// One entry per board width from 1 to 9, picked as camera[width-1]; each entry contains a
	/// comma, so it fills two fields of the record.
	/// </summary>
	string[] camera = new string[]{"2,0.6","6,0.9","10,1.2","14,1.5","16,1.8","20,2.16","24,2.5","28,2.8","32,3.14"};
	
	void Awake()
	{
		// The screen is shown only when create mode was requested before the scene loaded.
		if(!GameControl.loadCreate)
		{
			gameObject.SetActive(false);
		}
	}
	
	void Start()
	{
		gm=JMFUtils.gm;
		GameControl.LoadLevelMap();
		level.value=(GameControl.currentLevel<=0) ? 1 : GameControl.currentLevel;
		// One past the last stored level, so choosing the maximum means creating a new level.
		level.max=GameControl.levels.CountLevels()+1;
		level.min=1;
		level.Refresh();
		levelShown=level.value;
		LoadData();
	}
	
	void LoadData()
	{
		GameControl.levels.Getlevel(level.value);
		
		width.value=GameControl.levels.boardWidth;
		width.max=9;
		width.min=1;
		width.Refresh();
		
		height.value=GameControl.levels.boardHeight;
		height.max=100;
		height.min=1;
		height.Refresh();
		
		// Selectors show entry and exit 1-based while the record stores them 0-based; Create
		// subtracts 1 again.
		entry.value=GameControl.levels.entry+1;
		entry.max=GameControl.levels.boardWidth-1;
		entry.min=1;
		entry.Refresh();
		
		exit.value=GameControl.levels.exit+1;
		exit.max=GameControl.levels.boardWidth-1;
		exit.min=1;
		exit.Refresh();
		
		moves.value=GameControl.levels.moves;
		moves.max=200;
		moves.min=1;
		moves.Refresh();
		
		strength.value=GameControl.levels.strength;
		strength.max=1000;
		strength.min=1;
		strength.Refresh();
		
		stones.value=GameControl.levels.stones;
		stones.max=6;
		stones.min=2;
		stones.Refresh();
		
		// Records with only the three order counts (extras length of 3 or less) get a level type
		// inferred as 2 when any order is nonzero, and their spawn counters default to 1.
		if(GameControl.levels.hasExtras)
		{
			mineral.value=GameControl.levels.mineralsOrder;
			mineral.Refresh();
			
			fertilizer.value=GameControl.levels.fertilizersOrder;
			fertilizer.Refresh();
			
			water.value=GameControl.levels.watersOrder;
			water.Refresh();
			
			orderType.value=0;
			orderType.Refresh();
			
			bool anyOrder=((GameControl.levels.mineralsOrder+GameControl.levels.fertilizersOrder+GameControl.levels.watersOrder)>0);
			levelType.value=(anyOrder) ? 2 : 0;
			levelType.Refresh();
			
			if(GameControl.levels.extras.Length>3)
			{
				maxAtBoard.value=GameControl.levels.maxAtBoard;
				maxAtBoard.Refresh();
				
				movesToFirstShow.value=GameControl.levels.movesToFirstShow;
				movesToFirstShow.Refresh();
				
				movesToApear.value=GameControl.levels.movesToApear;
				movesToApear.Refresh();
				
				orderType.value=GameControl.levels.orderType;
				orderType.Refresh();
				
				levelType.value=GameControl.levels.levelType;
				levelType.Refresh();

				// The products-per-appearance field exists only in records with more than eight
				// extras.
				if(GameControl.levels.extras.Length>8)
				{
					productsPerApear.value=GameControl.levels.productsPerApear;
					productsPerApear.Refresh();
				}
				else
				{
					productsPerApear.value=1;
					productsPerApear.Refresh();
				}
			}
			else
			{
				maxAtBoard.value=1;
				maxAtBoard.Refresh();
				
				movesToFirstShow.value=1;
				movesToFirstShow.Refresh();
				
				movesToApear.value=1;
				movesToApear.Refresh();

				productsPerApear.value=1;
				productsPerApear.Refresh();
			}
		}
		else
		{
			orderType.value=0;
			orderType.Refresh();
			
			levelType.value=0;
			levelType.Refresh();
			
			mineral.value=0;
			mineral.Refresh();
			
			fertilizer.value=0;
			fertilizer.Refresh();
			
			water.value=0;
			water.Refresh();
			
			maxAtBoard.value=1;
			maxAtBoard.Refresh();
			
			movesToFirstShow.value=1;
			movesToFirstShow.Refresh();
			
			movesToApear.value=1;
			movesToApear.Refresh();

			productsPerApear.value=1;
			productsPerApear.Refresh();
		}
	}
	
	void Update()
	{
		if(level.value!=levelShown)
		{
			levelShown=level.value;
			// Choosing the new-level slot (CountLevels()+1) keeps the current values as a starting
			// point instead of loading.
			if(level.value<=GameControl.levels.CountLevels())
			{
				LoadData();
			}
		}

		// Entry and exit are held at most width-1; shrinking the width from 7 to 5 pulls an entry
		// of 6 down to 4.
		entry.max=width.value;
		if(entry.value>(width.value-1))
		{
			entry.value=(width.value-1);
			entry.Refresh();
		}
		
		exit.max=width.value;
		if(exit.value>(width.value-1))
		{
			exit.value=(width.value-1);
			exit.Refresh();
		}

		// Type 0 has no product orders, so any order counts are cleared. Types 1 and 2 need at
		// least one order, so an all-zero set is seeded with one mineral and the spawn counters
		// are reset to 1.
		if(levelType.value == 0 && (mineral.value+fertilizer.value+water.value)>0)
		{
			mineral.value=0;mineral.Refresh();
			fertilizer.value=0;fertilizer.Refresh();
			water.value=0;water.Refresh();
		}
		else if(levelType.value == 1 || levelType.value == 2)
		{
			if((mineral.value+fertilizer.value+water.value)<=0)
			{
				mineral.value=1;mineral.Refresh();
				fertilizer.value=0;fertilizer.Refresh();
				water.value=0;water.Refresh();

				maxAtBoard.value=1;
				maxAtBoard.Refresh();
				
				movesToFirstShow.value=1;
				movesToFirstShow.Refresh();
				
				movesToApear.value=1;
				movesToApear.Refresh();
				
				productsPerApear.value=1;
				productsPerApear.Refresh();
			}
		}
	}

	/// <summary>
	/// Runs after saving so that GameControl.levels matches the selectors for the reloaded scene;
	/// hasExtras follows from levelType being nonzero.
	/// </summary>
	void StoreExtras()
	{
		GameControl.levels.mineralsOrder=mineral.value;
		GameControl.levels.fertilizersOrder=fertilizer.value;
		GameControl.levels.watersOrder=water.value;
		GameControl.levels.maxAtBoard=maxAtBoard.value;
		GameControl.levels.movesToFirstShow=movesToFirstShow.value;
		GameControl.levels.movesToApear=movesToApear.value;
		GameControl.levels.orderType=orderType.value;
		GameControl.levels.levelType=levelType.value;
		GameControl.levels.hasExtras=(GameControl.levels.levelType!=0) ? true : false;
		GameControl.levels.productsPerApear=productsPerApear.value;
	}
	
	public void Create()
	{
		int tempMinerals = mineral.value;
		int tempFertilizers = fertilizer.value;
		int tempWaters = water.value;
		
		int newEntry=entry.value-1;
		int newExit=exit.value-1;
		
		int newMoves=moves.value;
		int newStrength=strength.value;
		int newStones=stones.value;
		int newLevel=level.value;
		int theLevelType=levelType.value;
				
		// These shared values are what the reloaded scene reads as the level and stone count.
		GameControl.currentLevel=level.value;
		GameControl.Stones=stones.value;
		
		// A new level or a changed board size gets a freshly built record instead of a patched
		// one, with every cell set to piece code 38.
		if(level.value==level.max
			|| width.value != GameControl.levels.boardWidth
			|| height.value != GameControl.levels.boardHeight)
		{
			string s=string.Empty;
			s+=width.value.ToString()+",";
			s+=height.value.ToString()+",";
			s+=newEntry.ToString()+",";
			s+=newExit.ToString()+",";
			s+=moves.value.ToString()+",";
			s+=strength.value.ToString()+",";
			s+=stones.value.ToString()+",";
			s+=camera[width.value-1];
			// One field per row, with cells joined by '/': width 3 and height 2 give
			// ...,38/38/38,38/38/38.
			for(int i=0;i<height.value;i++)
			{
				s+=",";
				for(int j=0;j<width.value;j++)
				{
					s+="38";
					if(j<width.value-1)
						s+="/";
				}
			}
			if(theLevelType!=0)
			{
				s+=",";
				s+=tempMinerals.ToString()+",";
				s+=tempFertilizers.ToString()+",";
				s+=tempWaters.ToString()+",";
				s+=maxAtBoard.value.ToString()+",";
				s+=movesToFirstShow.value.ToString()+",";
				s+=movesToApear.value.ToString()+",";
				s+=orderType.value.ToString()+",";
				s+=levelType.value.ToString()+",";
				s+=productsPerApear.value.ToString();
			}
			
			GameControl.levels.SaveLevel(GameControl.currentLevel,s);
		}
		else
		{
			bool changeIt=false;
			// Field layout: 0 width, 1 height, 2 entry, 3 exit, 4 moves, 5 strength, 6 stones, 7
			// and 8 the camera pair, then one field per board row, so the extras start at
			// 9+boardHeight. With height 10, the mineral count is word 19.
			string s=GameControl.levels.levelRawMap[newLevel-1];
			string[] words = s.Split(',');
			
			if(GameControl.levels.hasExtras)
			{
				if(theLevelType!=0)
				{
					if(GameControl.levels.extras.Length>3)
					{
						words[0+(9+GameControl.levels.boardHeight)]=tempMinerals.ToString();
						words[1+(9+GameControl.levels.boardHeight)]=tempFertilizers.ToString();
						words[2+(9+GameControl.levels.boardHeight)]=tempWaters.ToString();
						words[3+(9+GameControl.levels.boardHeight)]=maxAtBoard.value.ToString();
						words[4+(9+GameControl.levels.boardHeight)]=movesToFirstShow.value.ToString();
						words[5+(9+GameControl.levels.boardHeight)]=movesToApear.value.ToString();
						words[6+(9+GameControl.levels.boardHeight)]=orderType.value.ToString();
						words[7+(9+GameControl.levels.boardHeight)]=levelType.value.ToString();
						if(GameControl.levels.extras.Length>=9)
							words[8+(9+GameControl.levels.boardHeight)]=productsPerApear.value.ToString();
					}
					else
					{
						// For a short record, the six missing fields are appended after the three
						// existing order counts. The string is then split again, and the order
						// counts are overwritten in place.
						s+=",";
						s+=maxAtBoard.value.ToString()+",";
						s+=movesToFirstShow.value.ToString()+",";
						s+=movesToApear.value.ToString()+",";
						s+=orderType.value.ToString()+",";
						s+=levelType.value.ToString()+",";
						s+=productsPerApear.value.ToString();
						
						words = s.Split(',');
						words[0+(9+GameControl.levels.boardHeight)]=tempMinerals.ToString();
						words[1+(9+GameControl.levels.boardHeight)]=tempFertilizers.ToString();
						words[2+(9+GameControl.levels.boardHeight)]=tempWaters.ToString();
					}
					changeIt=true;
				}
				else
				{
					// Type 0 keeps the extras fields in the record but sets them all to zero.
					words[0+(9+GameControl.levels.boardHeight)]="0";
					words[1+(9+GameControl.levels.boardHeight)]="0";
					words[2+(9+GameControl.levels.boardHeight)]="0";
					if(GameControl.levels.extras.Length>3)
					{
						words[3+(9+GameControl.levels.boardHeight)]="0";
						words[4+(9+GameControl.levels.boardHeight)]="0";
						words[5+(9+GameControl.levels.boardHeight)]="0";
						words[6+(9+GameControl.levels.boardHeight)]="0";
						words[7+(9+GameControl.levels.boardHeight)]="0";
						if(GameControl.levels.extras.Length>=9)
							words[8+(9+GameControl.levels.boardHeight)]="0";
					}
				}
				changeIt=true;
			}
			else if(theLevelType!=0)
			{
				s+=",";
				s+=tempMinerals.ToString()+",";
				s+=tempFertilizers.ToString()+",";
				s+=tempWaters.ToString()+",";
				s+=maxAtBoard.value.ToString()+",";
				s+=movesToFirstShow.value.ToString()+",";
				s+=movesToApear.value.ToString()+",";
				s+=orderType.value.ToString()+",";
				s+=levelType.value.ToString()+",";
				s+=productsPerApear.value.ToString();

				words = s.Split(',');
				changeIt=true;
			}

			// Entry and exit are written back to both the cached level and the record only when
			// they differ.
			if(newEntry!=GameControl.levels.entry || newExit!=GameControl.levels.exit)
			{
				GameControl.levels.entry=newEntry;
				GameControl.levels.exit=newExit;
				words[2]=newEntry.ToString();
				words[3]=newExit.ToString();
				changeIt=true;
			}
			
			if(moves.value!=GameControl.levels.moves ||
				strength.value!=GameControl.levels.strength ||
				stones.value!=GameControl.levels.stones)
			{
				GameControl.levels.moves=newMoves;
				GameControl.levels.strength=newStrength;
				GameControl.levels.stones=newStones;
				words[4]=newMoves.ToString();
				words[5]=newStrength.ToString();
				words[6]=newStones.ToString();

				changeIt=true;
			}
			
			// The record is saved only if some field was rewritten.
			if(changeIt)
			{
				GameControl.levels.SaveLevel(newLevel,string.Join(",",words));
			}
		}

		StoreExtras();

		GameControl.loadCreate=false;
		// Reloading the scene with loadCreate cleared leaves this settings screen inactive.
		Application.LoadLevel("LevelEditor");
	}
}
