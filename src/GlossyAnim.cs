/*
 * Fades a glossy sprite out: startAnim makes it opaque and takes its alpha to 0 over the given time.
 */
using UnityEngine;

public class GlossyAnim : MonoBehaviour {

	SpriteRenderer render;
	float animTime;
	float timer;

	public void startAnim(SpriteRenderer renderer, float time) {
		render = renderer;
		animTime = time;
		timer = time;
		SetAlpha(1f);
	}

	void Update() {
		if (timer <= 0f) return;
		timer = Mathf.Max(0f, timer - Time.deltaTime);
		SetAlpha(timer / animTime);
	}

	void SetAlpha(float alpha) {
		Color c = render.color;
		c.a = alpha;
		render.color = c;
	}
}
