/*
 * Base behaviour for plant pieces. Each piece sits on one board pass, faces 0, 90, 180 or 270
 * degrees and has three child slots: left, forward and right. After seed places a piece, each
 * growth tick grows children into empty slots whose target pass matches and marks unusable slots
 * as blocked. The piece and all its descendants are destroyed once its own pass stops matching.
 * Growing into a pass already marked as track stops the whole plant.
 */
using UnityEngine;

public class Nature : MonoBehaviour {

	//UNITY
	public BoardPosition position2D;
	public GameObject branchPrefab;
	public Plant plant;
	public bool isRoot = false;
	public bool isLoop = false;
	public bool isInBounds = true;

	public int direction;

	protected GameObject branchForward;
	protected GameObject branchLeft;
	protected GameObject branchRight;

	protected GameBoard gameBoard;
	protected GameManager gm;
	protected bool blockForward = false;
	protected bool blockLeft = false;
	protected bool blockRight = false;

	protected int currentStrength = -1;

	protected float size = 4;
	protected float growthSpeed = 0.08f;
	protected float growthTimer = 0.08f;

	/// <summary>
	/// Rows follow DirIndex (0, 90, 180, 270 degrees) and columns follow the slots left, forward,
	/// right. x and y step in board cells to the target pass, and a z of 1 marks a vertical pass.
	/// For example, a piece facing up tries forward at (x, y+1) on a vertical pass and right at
	/// (x+1, y) on a horizontal pass.
	/// </summary>
	Vector3[,] growthDir = {
		{new Vector3 (0, 0, 0), new Vector3 (0, 1, 1) ,new Vector3 (1, 0, 0)},			///Direction 0 - UP
		{new Vector3 (-1, 0, 1), new Vector3 (-1, 0, 0) ,new Vector3 (-1, 1, 1)},		///Direction 90 - Left
		{new Vector3 (1, -1, 0), new Vector3 (0, -1, 1) ,new Vector3 (0, -1, 0)},		///Direction 180 - Down
		{new Vector3 (0, 1, 1), new Vector3 (1, 0, 0) ,new Vector3 (0, 0, 1)}			///Direction 270 - Right
	};
	
	// Update is called once per frame
	void Update () {

		if(!plant.canGrow){
			return;
		}

		// Runs the checks once every growthSpeed seconds. The timer counts down and is refilled on
		// reaching zero, so all other frames return here.
		if (growthTimer >= 0) {
			
			growthTimer -= Time.deltaTime;
		
			if (growthTimer <= 0) {
				growthTimer = growthSpeed;
			} else {
				return;
			}
		}

		OnStartCheck();

		if (isInBounds) {
			if (!HasBranch (0) || !HasBranch (1) || !HasBranch (2)) {
				checkGrowth ();
			}

		} 

		// In-bounds pieces refresh connections inside checkGrowth. Pieces facing off the board
		// skip growth and only refresh their connections.
		if (!isInBounds) {
			CheckConnections();
		}

		if (!isRoot) {
			if(currentStrength != GameControl.Strength){
				currentStrength = GameControl.Strength;
				ChangeColor();
			}
			checkDestroy ();
		}

		OnFinishCheck();
		

			
	}

	public bool IsPassVertical(int idx){
		return growthDir [DirIndex (), idx].z == 1;
	}

	public Vector2 PassDir(int idx){
		if (isRoot) {
			return new Vector2 (0, 0);
		}

		return new Vector2 (growthDir [DirIndex (), idx].x, growthDir [DirIndex (), idx].y);
	}

	public bool HasNoBranch(){
		return !HasBranch (0) && !HasBranch (1) && !HasBranch (2);
	}

	public int BranchsCount(){
		int count = 0;
		if (HasBranch(0)) {
			count++;
		}
		if (HasBranch(1)) {
			count++;
		}
		if (HasBranch(2)) {
			count++;
		}
		return count;
	}

	public bool HasSpaceForBranchs(){
		return !HasBranch(0) || !HasBranch(1) || !HasBranch(2);
	}

	public bool HasBranch(int idx){
		switch(idx){
			case 0:
				return branchLeft != null;
			case 1:
				return branchForward != null;
			case 2:
				return branchRight != null;
		}

		// Any other index counts as filled, so only slots 0 to 2 can ever read as open.
		return true;
	}

	public bool IsBlocked(int idx){
		switch(idx){
		case 0:
			return blockLeft;
		case 1:
			return blockForward;
		case 2:
			return blockRight;
		}

		return false;
	}

	public void SetAsBlocked(int idx){
		switch(idx){
		case 0:
			blockLeft = true;
			break;
		case 1:
			blockForward = true;
			break;
		case 2:
			blockRight = true;
			break;
		}
	}

	public void SaveBranch(GameObject branch, int idx){
		switch(idx){
		case 0:
			branchLeft = branch;
			break;
		case 1:
			branchForward = branch;
			break;
		case 2:
			branchRight = branch;
			break;
		}
	}

	/// <summary>
	/// Left adds 90 and right subtracts 90, with wrapping. Facing 270 and turning left gives 0;
	/// facing 0 and turning right gives 270.
	/// </summary>
	public int NewDir(int idx){
		int newDir = direction;

		switch(idx){
			case 0:	//Left
				newDir += 90;
				if (newDir >= 360) {
					newDir = 0;
				}
				break;
			case 1:	// Forward
				//DO NOTHING
				break;
			case 2:	// Right
				newDir += -90;
				if (newDir < 0) {
					newDir = 270;
				}
				break;
		}
		return newDir;
	}

	protected void checkDestroy(){

		if (isRoot) {
			return;
		}
				
		Pass pass = IsVertical(direction)? gm.passes.v[position2D.x,position2D.y]: gm.passes.h[position2D.x,position2D.y];

		if (!pass.IsMatch ()) {
			SafeDestroy ();
			return;
		}
	}

	/// <summary>
	/// Children are destroyed first, depth-first, and each clears its own pass track. Destroy with
	/// delay 0 removes the object at the end of the frame. After that the parent's slot reference
	/// compares equal to null, so the slot can grow again.
	/// </summary>
	public void SafeDestroy(){

		if (branchLeft != null) {
			branchLeft.GetComponent<Branch> ().SafeDestroy ();
		}
		if (branchForward != null) {
			branchForward.GetComponent<Branch> ().SafeDestroy ();
		}
		if (branchRight != null) {
			branchRight.GetComponent<Branch> ().SafeDestroy ();
		}

		Pass myPass = IsVertical(direction)? gm.passes.v[position2D.x,position2D.y]: gm.passes.h[position2D.x,position2D.y];

		myPass.ResetTrack ();


		OnDestroy ();
		Destroy (gameObject, 0);
	}

	protected void checkGrowth(){

		for (int i = 0; i <= 2; i++) {

			if (!HasBranch (i)) {

				// A root grows only forward. Its PassDir is zero, so it tries the pass at its own
				// cell.
				if (!isRoot || (isRoot && i == 1)) {

					BoardPosition tryPos = new BoardPosition (position2D.x + PassDir (i).x, position2D.y + PassDir (i).y);	// +1 are vectors for try each pass

					Pass pass = IsPassVertical(i)? gm.passes.v[tryPos.x,tryPos.y]: gm.passes.h[tryPos.x,tryPos.y];

					// Any slot whose target pass already carries track sets isLoop, whether or not
					// the pass matches. After the loop, the plant is put to sleep and its growth
					// is aborted.
					if (pass.IsTrack ()) {
						isLoop = true;
					}

					if (pass.IsMatch ()) {
						
						if (!pass.IsTrack ()) {
							NewBranch (new BoardPosition (tryPos.x, tryPos.y), NewDir (i), plant, i);

						} else {

							NewBranch (new BoardPosition (tryPos.x, tryPos.y), NewDir (i), plant, i);
						}
					} else {
						// A non-matching pass is blocked when either cell beside it is an empty
						// panel or holds a heavy piece. It is also blocked when the second cell,
						// at x+1 for a vertical pass or y+1 for a horizontal one, is off the
						// board.
						if (gm.iBoard (tryPos).panel.IsEmptyType () || gm.iBoard (tryPos).piece.isHeavy) {
							SetAsBlocked (i);
						}

						BoardPosition tryPos2 = new BoardPosition (-1, -1);

						if (IsPassVertical (i)) {
							tryPos2 = new BoardPosition (tryPos.x + 1, tryPos.y);
						} else {
							tryPos2 = new BoardPosition (tryPos.x, tryPos.y + 1);
						}
	
						if (gm.IsOffLimits(tryPos2.x, tryPos2.y)) {
							SetAsBlocked (i);
						} else if (gm.iBoard (tryPos2).panel.IsEmptyType () || gm.iBoard (tryPos2).piece.isHeavy) {
							SetAsBlocked (i);
						}

						if (gameObject.name == "branch(1,0)@90(0)") {
							Debug.Log("Branch " + gameObject.name);
							Debug.Log ("Try " + i + " pos = (" + tryPos.x + "," + tryPos.y + ") pos2 = (" + tryPos2.x + "," + tryPos2.y + ")" );
							Debug.Log ("Try " + i + " pos = (" + tryPos.x + "," + tryPos.y + ") empty?" + gm.iBoard (tryPos).panel.IsEmptyType () + " isHeavy?" + gm.iBoard (tryPos).piece.isHeavy);	
							Debug.Log ("Try " + i + " pos = (" + tryPos2.x + "," + tryPos2.y + ") empty?" + gm.iBoard (tryPos2).panel.IsEmptyType () + " isHeavy?" + gm.iBoard (tryPos2).piece.isHeavy + " Inside?" + !gm.IsOffLimits(tryPos2.x, tryPos2.y));
							Debug.Log ("Blocked " + i + " Left " + IsBlocked (0) + " Fwd " + IsBlocked (1) + " Right " + IsBlocked (2));
						}
					}
				}
			}
		}

		CheckConnections(); 

		if (isLoop) {
			plant.SleepPlant();
			plant.AbortGrowth();
		}
	}

	public void seed(GameBoard gb, BoardPosition boardPos, int dir, bool root = false){

		gm = JMFUtils.gm;

		size = gm.size;

		branchLeft = null;
		branchForward = null;
		branchRight = null;

		gameBoard = gb;

		position2D = boardPos;

		direction = dir;

		isRoot = root;

		Vector3 pos = new Vector3(gb.board[boardPos.x,boardPos.y].piece.position.x, gb.board[boardPos.x,boardPos.y].piece.position.y, -1.1f);

		if (root) {
			// Roots sit 4.5 units below their cell. Other pieces move half a cell: vertical pieces
			// shift x and horizontal pieces shift y, so with size 4 the shift is 2.
			pos.y -= 4.5f;
		} else {
			pos.x += this.offset (dir).x;
			pos.y += this.offset (dir).y;
		}

		transform.position = pos;
		transform.Rotate (0, 0, dir);

		OnSeed ();
	}

	virtual protected void OnSeed(){
		
	}

	protected GameObject NewBranch(BoardPosition pos2D, int dir, Plant plt, int id, bool rt = false){

			// Marking the target pass as track before the child exists lets later checks see the
			// pass as taken, which is how loops are detected.
			if (IsPassVertical(id)) {
				gm.passes.v [pos2D.x, pos2D.y].SetTrack ();
			} else {
				gm.passes.h [pos2D.x, pos2D.y].SetTrack ();
			}

			float calcX = gameBoard.board[pos2D.x, pos2D.y].piece.position.x + this.offset (dir).x;
			float calcY = gameBoard.board[pos2D.x, pos2D.y].piece.position.y + this.offset (dir).y;
			
			Vector3 pos = new Vector3 (calcX, calcY, -1f);
			
			GameObject newBranch = (GameObject)Instantiate (branchPrefab, pos, Quaternion.identity);

			SaveBranch (newBranch, id);

			// Children are siblings under the same parent rather than nested. isRoot and straight
			// are set after seed, so OnSeed still sees isRoot as false; Conector reads straight
			// later, in its Start.
			newBranch.transform.parent = gameObject.transform.parent;
			newBranch.name = "branch("+pos2D.x+","+ pos2D.y+")@"+dir+"("+id+")";

			Branch branch = newBranch.GetComponent<Branch> ();
			branch.plant = plt;				
			branch.seed (gameBoard, pos2D, dir);
			branch.isRoot = rt;
			branch.straight = (id==1);
			branch.ChangeColor ();

			// A child on a border cell facing off the board is marked out of bounds and never
			// tries to grow. For example, a child at x = boardWidth - 1 facing 270.
			if ((pos2D.x == 0 && branch.IsLeft()) 
			    || (pos2D.x == gameBoard.boardWidth - 1 && branch.IsRight()) 
			    || (pos2D.y == 0 && branch.IsDown()) 
			    || (pos2D.y == gameBoard.boardHeight - 1 && branch.IsUp())){

				branch.isInBounds = false;
			}
			
			return newBranch;
	}

	public int DirIndex(){
		switch(direction){
			case 0:
				return 0;
			case 90:
				return 1;
			case 180:
				return 2;
			case 270:
				return 3;
		}

		// Any other facing logs an error and falls back to row 0, the upward row.
		Debug.Log("*****Error: Wrong dir index for direction " + direction);

		return 0;
	}

	public Vector2 offset(float dir){
		if(IsVertical(dir)){
			return new Vector2(size / 2, 0);
		}
		return new Vector2(0, size / 2);
	}

	public bool IsVertical(float dir){
		return dir == 0 || dir == 180;
	}
	public bool IsUp(float dir){
		return dir == 0;
	}
	public bool IsDown(float dir){
		return dir == 180;
	}
	public bool IsLeft(float dir){
		return dir == 90;
	}
	public bool IsRight(float dir){
		return dir == 270;
	}

	public bool IsVertical(){
		return direction == 0 || direction == 180;
	}
	public bool IsUp(){
		return direction == 0;
	}
	public bool IsDown(){
		return direction == 180;
	}
	public bool IsLeft(){
		return direction == 90;
	}
	public bool IsRight(){
		return direction == 270;
	}

	virtual protected void OnDestroy(){

	}

	virtual public void ChangeColor(){

	}

	virtual protected void CheckConnections(){

	}

	virtual protected void OnStartCheck(){

	}

	virtual protected void OnFinishCheck(){
		
	}

}
