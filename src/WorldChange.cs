/*
 * Holds an inspector-editable list of world themes, each with a name, a main colour, four map
 * sprites and four line sprites.
 */
using UnityEngine;

public class WorldChange : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	[System.Serializable]
	public class Worlds{
		public string name;
		public Color mainColor;
		public Sprite map1;
		public Sprite map2; 
		public Sprite map3; 
		public Sprite map4; 
		public Sprite line1;
		public Sprite line2;
		public Sprite line3;
		public Sprite line4;
	}
	public Worlds[] word;

}
