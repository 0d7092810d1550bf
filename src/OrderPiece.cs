/*
 * One product piece on the board: SetType picks its animator controller by type, and OrderManager
 * sets its anchor cell and orientation after creating it.
 */
using UnityEngine;

public class OrderPiece : MonoBehaviour {

    public enum orderType
    {
        /// <summary>
        /// none means nothing is needed; SetType with it clears the sprite and controller.
        /// </summary>
        none = 0,
        mineral = 1,
        fertilizer,
        water
    }

    public orderType type;
    public BoardPosition position;
    public bool isVertical;
    public Sprite mineral;
    public Sprite fertilizer;
    public Sprite water;

    public RuntimeAnimatorController mineralAnim;
    public RuntimeAnimatorController fertilizerAnim;
    public RuntimeAnimatorController waterAnim;

	SpriteRenderer render;
	Animator anim;

	// Use this for initialization
	void Start () {
		if (render == null) {
			render = GetComponent<SpriteRenderer> ();
		}
		if (anim == null) {
			anim = GetComponent<Animator> ();
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Needs the renderer cached by Start or SetType.
	/// </summary>
	public void SetLayer(int layer) {
		render.sortingOrder = layer;
	}

	//define o tipo da carta
	public void SetType(orderType tp) {
		// Fetched here too because OrderManager calls SetType right after Instantiate, before
		// Start has run.
		if (render == null) {
			render = GetComponent<SpriteRenderer> ();
		}
		if (anim == null) {
			anim = GetComponent<Animator> ();
		}
		type = tp;
        switch (tp)
        {
            case orderType.mineral:
				anim.runtimeAnimatorController = mineralAnim;
                break;
            case orderType.fertilizer:
                anim.runtimeAnimatorController = fertilizerAnim;
                break;
            case orderType.water:
                anim.runtimeAnimatorController = waterAnim;
                break;
            case orderType.none:
				render.sprite = null;
				anim.runtimeAnimatorController = null;
                break;
            default:
                break;
        }
    }

	public void PlayBackwards(){
		// OrderManager fires this trigger before each destroy of a piece.
		anim.SetTrigger ("Collect");
	}


}
