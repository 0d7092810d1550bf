/*
 * Builds a board cell that stores its grid slot, its local and world position and an optional
 * score popup placed at that world position, while its start and spawn hooks are empty.
 */
using UnityEngine;

[System.Serializable]
	public class VerticalPass{
		public Vector3 position;
		public Vector3 localPos;
		public HUDPopUp scoreHUD;
	
		public bool isActive;
		public int[] arrayRef;

        public GameManager gm;

	/// <summary>
	/// Leaves gm, arrayRef and scoreHUD null and creates no popup.
	/// </summary>
	public VerticalPass(){
	}

		public VerticalPass (GameManager gameManager, int[] boardPosition, Vector3 pos){
        gm = gameManager;
        arrayRef = boardPosition;
        localPos = pos;
        // localPos keeps the position relative to the game manager, and TransformPoint turns it
        // into world space.
        position = gm.transform.TransformPoint (pos);

        if(JMFUtils.vm.scoreHUD != null)
        {
            GameObject g = Object.Instantiate(JMFUtils.vm.scoreHUD);
            g.transform.parent = gm.gameObject.transform;
            g.transform.position = position;
            scoreHUD = g.GetComponent<HUDPopUp>();

            // If the prefab lacks HUDPopUp, scoreHUD stays null but the spawned object remains in
            // the scene.
            if (scoreHUD == null)
                Debug.Log("scoreHUD 'HUDPopUp' script missing from prefab~!!");
        }
        else
            Debug.Log("No scoreHUD prefab detected...");

	}

	public void init (){
	
	}

		public void onGameStart(){


	}


		public void spawnNew(PieceDefinition pd, Vector3 pos, float dropSpeed, int skinNum){
		
		
	}

		public void spawnNewAppear(PieceDefinition pd, float appearSpeed, int skinNum){


				
	}





}
