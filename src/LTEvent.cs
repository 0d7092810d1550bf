/*
 * Pairs an integer id with an untyped data payload, both fixed by the constructor.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class LTEvent {

	public int id;
	public object data;

	public LTEvent(int id, object data) {
		this.id = id;
		this.data = data;
	}
}
