/*
 * Spawns a short-lived floating score label in the world. FlyingNumber builds a parent GameObject,
 * pushes it to a front z, scales it up, schedules its destruction and adds a MoveUp component.
 * FlyingText then hangs a world-space Canvas with an outlined Text under that parent. The stoneId
 * also picks the mode: values of zero or more are stone scores, -1 is a score with no stone, and
 * -2 is a preformatted text that uses the product-text speed and dissolve settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyingNumber
{
	private GameObject piece;
	private FlyingText flying;

	private float frontZpos = -3.0f;
	private float scale = 3.0f;

	public FlyingNumber (Vector3 pos, int value)
	{
		// Zero gets "+", so a value of 0 shows "+0" and -5 shows "-5".
		string sign = (value < 0) ? "-" : "+";
		string text = sign + Mathf.Abs (value).ToString ();
		SetFlyingNumber (pos, text, -1, GameControl.flyingPointsFont);
	}

	public FlyingNumber (Vector3 pos, int value, int stoneId)
	{
		string sign = (value < 0) ? "-" : "+";
		string text = sign + Mathf.Abs (value).ToString ();
		SetFlyingNumber (pos, text, stoneId, GameControl.flyingPointsFont);
	}

	public FlyingNumber (Vector3 pos, int value, int stoneId, int font)
	{
		string sign = (value < 0) ? "-" : "+";
		string text = sign + Mathf.Abs (value).ToString ();
		SetFlyingNumber (pos, text, stoneId, font);
	}

	public FlyingNumber (Vector3 pos, string number, int font)
	{
		// An id of -2 selects the product-text branch below, and the string is shown as given,
		// with no sign added.
		SetFlyingNumber (pos, number, -2, font);
	}

	public void SetFlyingNumber (Vector3 pos, string number, int stoneId, int font)
	{
		piece = new GameObject ("flyingNumber");
		piece.transform.position = pos;
		// Negative ids (-1 and -2) live twice the base dissolve time, and the 1.5 factor then
		// applies to every id. With flyingPointsDisolve at 1.0, a stone score is destroyed after
		// 1.5 s and a -1 or -2 label after 3.0 s.
		float disolve = (stoneId < 0) ? 2.0f * GameControl.flyingPointsDisolve : GameControl.flyingPointsDisolve;
		disolve *= 1.5f;
		Object.Destroy (piece, disolve);

		piece.transform.localScale = scale * Vector3.one;
		Vector3 newpos = piece.transform.position;
		// A z of -3 places the parent in front of the board; FlyingText later sets its own canvas
		// to z -5.
		newpos.z = frontZpos;
		piece.transform.position = newpos;
		// FlyingText takes its position from the parent transform, not from pos.
		flying = new FlyingText (pos, number, piece.transform, stoneId, font);

		MoveUp moveUp = piece.AddComponent<MoveUp> ();
		// Ids below -2 match no branch, so MoveUp keeps its default values.
		if (stoneId >= 0) {
			moveUp.Speed = GameControl.flyingPointsSpeed;
			moveUp.Delay = GameControl.flyingPointsDelay;
			moveUp.Disolve = GameControl.flyingPointsDisolve;
			// DestroyAfter is always 1.2 times whichever dissolve time the branch chose.
			moveUp.DestroyAfter = 1.2f * moveUp.Disolve;
		} else if (stoneId == -1) {
			moveUp.Speed = GameControl.flyingPointsSpeed;
			moveUp.Delay = GameControl.flyingPointsDelay;
			moveUp.Disolve = 2.0f * GameControl.flyingPointsDisolve;
			moveUp.DestroyAfter = 1.2f * moveUp.Disolve;
		} else if (stoneId == -2) {
			moveUp.Speed = GameControl.flyingProductTextSpeed;
			moveUp.Delay = GameControl.flyingPointsDelay;
			moveUp.Disolve = GameControl.flyingProductTextDisolve;
			moveUp.DestroyAfter = 1.2f * moveUp.Disolve;
		}
	}

	public void Destroy (float time)
	{
		Object.Destroy (piece, time);
	}
}

public class FlyingText
{
	private GameObject empty;
	
	private float frontZpos = -5.0f;
	private float scale = 0.1f;
	private int order = 11;
	private Vector2 dimension = new Vector2 (50, 50);

	public FlyingText (Vector3 position, string value, Transform parent, int stoneId, int font)
	{
		// Each label gets its own world-space canvas, drawn at sorting order 11 so it sorts above
		// lower orders.
		empty = new GameObject ("flying");
		Canvas canvas = empty.AddComponent<Canvas> ();
		canvas.renderMode = RenderMode.WorldSpace;
		canvas.sortingOrder = order;
		CanvasScaler scaler = empty.AddComponent<CanvasScaler> ();

		RectTransform emptyRect = canvas.GetComponent<RectTransform> ();
		emptyRect.sizeDelta = dimension;
		Vector3 emptypos = emptyRect.position;
		emptypos = parent.position;
		emptypos.z = frontZpos;
		emptyRect.position = emptypos;
		
		GameObject textObject = new GameObject ("Text");
		Text text = textObject.AddComponent<Text> ();
		text.font = GameControl.numberFont;
		text.fontSize = font;
		text.alignment = TextAnchor.MiddleCenter;
		// The colour is looked up by stoneId, so -1 and -2 labels get their own colour entries.
		text.color = GameControl.scoreColors.GetColor (stoneId);
		Outline outline = text.gameObject.AddComponent<Outline> ();
		outline.effectColor = GameControl.outlineColor;
		outline.effectDistance = GameControl.outlineDistance;

		text.text = value;

		RectTransform textRect = text.GetComponent<RectTransform> ();
		textRect.sizeDelta = dimension;
		Vector3 textpos = textRect.position;
		textpos = parent.position;
		textpos.z = frontZpos;
		textRect.position = textpos;

		// The text is parented only after its rect is placed at the parent position with z -5.
		textObject.transform.parent = empty.transform;

		emptyRect.localScale = scale * Vector3.one;
		empty.transform.parent = parent;
	}
}
