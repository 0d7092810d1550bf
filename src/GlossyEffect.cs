/*
 * Spawns a temporary shine effect: a parent object, destroyed after lifeTime, holds back and front
 * sprites from GameControl. Each sprite is animated by GlossyAnim and placed behind or in front of
 * the parent on z.
 */
using UnityEngine;

public class GlossyEffect {

	private float backZpos = 0.5f;
	private float frontZpos = -0.5f;
	private float scale = 6f;
	SpriteRenderer backrender;
	SpriteRenderer frontrender;
	public GlossyEffect(Vector3 pos, float lifeTime){
		GameObject glossy = new GameObject("glossy");
		Object.Destroy(glossy,lifeTime);

		GameObject gskin = new GameObject("glossyBack");
		backrender = gskin.AddComponent<SpriteRenderer>();
		backrender.sprite = GameControl.glossyBack;
		GlossyAnim anim = gskin.AddComponent<GlossyAnim>();
		anim.startAnim(backrender, GameControl.glossyEffectTime);
		gskin.transform.position = new Vector3(0f,0f,backZpos);
		gskin.transform.parent = glossy.transform;

		gskin = new GameObject("glossyFront");
		frontrender = gskin.AddComponent<SpriteRenderer>();
		frontrender.sprite = GameControl.glossyFront;
		anim = gskin.AddComponent<GlossyAnim>();
		anim.startAnim(frontrender, GameControl.glossyEffectTime);
		gskin.transform.position = new Vector3(0f,0f,frontZpos);
		gskin.transform.parent = glossy.transform;

		// The children were placed while the parent still sat at the origin, so the sixfold scale
		// and the move to pos carry them along.
		glossy.transform.localScale = scale*glossy.transform.localScale;
		glossy.transform.position = pos;
	}
}
