/*
 * Marks the girl figure of a GameMessage, which slides her in and out.
 */
using UnityEngine;

public class GirlControl : MonoBehaviour {
}
