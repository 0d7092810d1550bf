/*
 * Marks the child holding the back sprite of a branch part (Branch, Conector and the root find it).
 */
using UnityEngine;

public class YellowThing : MonoBehaviour {
}
