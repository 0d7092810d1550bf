/*
 * Board effects for the orders: the collect flash where a product is picked up and the product
 * that flies from a cell to the order box.
 */
using UnityEngine;

public class AnimScript : MonoBehaviour
{
	public Sprite collectSprite;
	public Sprite productSprite;
	public float collectTime = 1f;
	public float productTime = 1f;

	public void doCollectAnim(Vector3 pos)
	{
		GameObject effect = MakeSprite(collectSprite, "collectEffect", pos);
		Destroy(effect, collectTime);
	}

	// the caller sets MoveAnim.Target; the object removes itself after DestroyAfterAnimation.delay
	public GameObject doProductAnim(BoardPosition pos)
	{
		Vector3 start = JMFUtils.gm.iBoard(pos).position;
		start.z = -3f;
		GameObject product = MakeSprite(productSprite, "product", start);
		product.AddComponent<MoveAnim>();
		product.AddComponent<DestroyAfterAnimation>().delay = productTime;
		return product;
	}

	GameObject MakeSprite(Sprite sprite, string name, Vector3 pos)
	{
		GameObject g = new GameObject(name);
		SpriteRenderer render = g.AddComponent<SpriteRenderer>();
		render.sprite = sprite;
		render.sortingOrder = 5;
		g.transform.position = pos;
		return g;
	}
}
