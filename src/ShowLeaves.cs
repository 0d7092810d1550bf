/*
 * Reveals the child leaf images one at a time: Start hides them all, and after Show is called,
 * Update enables the next one each time the timer runs out, until every leaf is visible.
 */
using UnityEngine;
using UnityEngine.UI;

/*
	-   Muestra hojas que se obtuvieron
*/
public class ShowLeaves : MonoBehaviour {

	public Image[] leaves;

	private float timer;
	private float time = 0.25f;
	private int totalLeaves;

	// Use this for initialization
	void Start () 
	{
		// This replaces any array assigned in the inspector, and it includes an Image on this
		// object itself.
		leaves = GetComponentsInChildren<Image>();
		foreach (Image leaf in leaves)
		{
			leaf.enabled = false;
		}
		totalLeaves = 0;
	}

	
	// Update is called once per frame
	void Update ()
	{
		// Nuevas hojas siguen viniendo, muestra la siguiente
		if (timer > 0)
		{
			timer -= Time.deltaTime;
			if (timer <= 0f)
			{
				leaves[totalLeaves].enabled = true;
				totalLeaves++;

				// Formacion de hojas obtenidas
				if (totalLeaves < leaves.Length)
					timer = time; // No se limpia aun
				else
					timer = 0f; // final de la muestra
			}
		}
	}

	public void Show()
	{
		// The first leaf appears after 0.5 s and each later leaf 0.25 s after the one before.
		timer = time * 2f;
	}
}
