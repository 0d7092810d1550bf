/*
 * Drives the board-editing screen. It shows the current level, enables only as many stone buttons
 * as the level uses, and scrolls the board view. It moves between levels by reloading the
 * LevelEditor scene, and it serializes the GameManager's board into the same comma-separated
 * record the settings screen writes. The GameControl flags usingEditor and loadCreate decide which
 * mode the reloaded scene opens in.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEditor : MonoBehaviour
{
	GameManager gm;
	public Text message;
	public GameObject stonesBox;
	
	int height;
	
	void Awake()
	{
		PlantModels.loadPlantsAtWorld(-1);
	}	
	
	void Start()
	{
		message.text="Editing Level "+GameControl.currentLevel;
		gm=JMFUtils.gm;
		
		Button[] stoneButtons=stonesBox.GetComponentsInChildren<Button>();
		for(int i=0;i<stoneButtons.Length;i++)
		{
			// With Stones set to 4, only the first four buttons stay clickable.
			stoneButtons[i].interactable=(i<GameControl.Stones);
		}
	}

	void Update()
    {
	}
	
	public void Up()
	{
		// The scroll offset ranges from 0 to boardHeight-9; a 12-row board allows offsets 0
		// through 3.
		if(height<gm.boardHeight-9)
		{
			height++;
			gm.SetBoardHeight(height);
		}
		
	}
	
	public void Down()
	{
		if(height>0)
		{
			height--;
			gm.SetBoardHeight(height);
		}
	}
	
	public void LevelUp()
	{
		LoadEditorLevel(1);
	}
	
	public void LevelDown()
	{
		LoadEditorLevel(-1);
	}

	void LoadEditorLevel(int step)
	{
		// Clamped to 1..totalLevels, so stepping past either end reloads the same level.
		GameControl.currentLevel=Mathf.Clamp(GameControl.currentLevel+step,1,GameControl.totalLevels);
		GameControl.loadCreate=false;
		GameControl.usingEditor=true;
		Application.LoadLevel("LevelEditor");
	}
	
	public void Explosions(bool state)
	{
	}
	
	public void Select(int color)
	{
		GameControl.pieceSelected=color;
	}
	
	public void Restart()
	{
		GameControl.usingEditor=true;
	}
	
	public void Play()
	{
		GameControl.usingEditor=false;
		gm.ActivateRandom();
	}
	
	public void Cancel()
	{
		GameControl.usingEditor=true;
		Application.LoadLevel("LevelEditor");
	}
	
	public void New()
	{
		GameControl.usingEditor=true;
		// loadCreate keeps the settings screen active after the reload.
		GameControl.loadCreate=true;
		Application.LoadLevel("LevelEditor");
	}	
	
	public void Save()
	{
		GameControl.usingEditor=true;
		
		string s=string.Empty;
		s+=gm.boardWidth.ToString()+",";
		s+=gm.boardHeight.ToString()+",";
		s+=gm.entry.x.ToString()+",";
		s+=gm.exit.x.ToString()+",";
		s+=GameControl.MovesLimit.ToString()+",";
		s+=GameControl.Required.ToString()+",";
		s+=GameControl.Stones.ToString()+",";
		// Both camera fields come from the live GameManager here, not from the width table on the
		// settings screen; each row is written from the piece codes at (column, row).
		s+=gm.camera9x16.ToString(System.Globalization.CultureInfo.InvariantCulture)+",";
		s+=gm.boardBackground.transform.localScale.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
		for(int i=0;i<gm.boardHeight;i++)
		{
			s+=",";
			for(int j=0;j<gm.boardWidth;j++)
			{

				s+=gm.GetPiece(new BoardPosition(j,i)).ToString();
				if(j<gm.boardWidth-1)
					s+="/";
			}
		}
		
		// Order settings are appended only when hasExtras is set, using the values StoreExtras
		// left in GameControl.levels.
		if(GameControl.levels.hasExtras)
		{
			string extras=",";
			extras+=GameControl.levels.mineralsOrder.ToString()+",";
			extras+=GameControl.levels.fertilizersOrder.ToString()+",";
			extras+=GameControl.levels.watersOrder.ToString()+",";
			extras+=GameControl.levels.maxAtBoard.ToString()+",";
			extras+=GameControl.levels.movesToFirstShow.ToString()+",";
			extras+=GameControl.levels.movesToApear.ToString()+",";
			extras+=GameControl.levels.orderType.ToString()+",";
			extras+=GameControl.levels.levelType.ToString()+",";
			extras+=GameControl.levels.productsPerApear.ToString();
			
			s+=extras;
		}
		
		GameControl.levels.SaveLevel(GameControl.currentLevel,s);
	}
}
