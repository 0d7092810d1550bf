/*
 * Rearranges the booster slots at start, so locked boosters in later slots trade places with
 * usable boosters in the first three slots.
 */
using UnityEngine;
using UnityEngine.UI;


public class ReorderBoosters : MonoBehaviour {
	Booster[] boosters = new Booster[6];
	RectTransform[] rect = new RectTransform[6];
	Vector3[] position = new Vector3[6];
	int[] status = new int[6];
	bool[] moved = new bool[6];
	
	// Use this for initialization
	void Start () {
		boosters = GetComponentsInChildren<Booster> ();
		for(int i=0; i < boosters.Length; i++){
			rect[i] = boosters[i].transform.parent.GetComponent<RectTransform> ();
			// Positions are recorded before any swap, so every swap uses the original places.
			position[i] = rect[i].anchoredPosition3D ;
			status[i] = GameControl.Booster(boosters[i].boosterType);
			moved[i] = false;
		}
		Reorder ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Reorder(){
		// Walks the slots from the last one down to index 3. A locked booster (negative count)
		// swaps with the first unmoved front slot that holds a positive count, or failing that one
		// that holds 0. Each slot moves at most once. Example: if slot 5 is locked and slot 0
		// holds 2, they trade positions.
		for(int ia = boosters.Length - 1; ia >= 3; ia--){
			status[ia] = GameControl.Booster(boosters[ia].boosterType);
			if(status[ia] < 0){
				for(int ib=0; ib < 3 ; ib++){
					status[ib] = GameControl.Booster(boosters[ib].boosterType);
					if(!moved[ia] && !moved[ib] && status[ib] > 0){
						ChangePosition(rect[ia], position[ib]);
						moved[ia] = true;
						ChangePosition(rect[ib], position[ia]);
						moved[ib] = true;
					}
				}

				if(!moved[ia])
				for(int ic=0; ic < 3 ; ic++){
					status[ic] = GameControl.Booster(boosters[ic].boosterType);
					if(!moved[ia] && !moved[ic] && status[ic] == 0){
						ChangePosition(rect[ia], position[ic]);
						moved[ia] = true;
						ChangePosition(rect[ic], position[ia]);
						moved[ic] = true;
					}
				}
			}
		}
	}

	void ChangePosition(RectTransform rect, Vector3 pos){
		rect.anchoredPosition3D = pos;
	}
}
