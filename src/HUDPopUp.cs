/*
 * Marks the score popup object a VerticalPass places at its cell (the visual manager's scoreHUD prefab).
 */
using UnityEngine;

public class HUDPopUp : MonoBehaviour {
}
