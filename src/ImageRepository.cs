/*
 * Holds shared sprites on the object named "ImageRepository": the grey booster images Booster uses.
 */
using UnityEngine;

public class ImageRepository : MonoBehaviour {

	public Sprite[] boosterGreyImages;
}
