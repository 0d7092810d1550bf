// Small helpers the scene builders share: objects, UI parts, windows, blank art and prefab templates.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Make
{
	// a blank sprite standing for a piece of art
	public static Sprite Art(string name)
	{
		return new Sprite(name, 100, 100);
	}

	public static Sprite[] Arts(string name, int count)
	{
		Sprite[] list = new Sprite[count];
		for (int i = 0; i < count; i++) list[i] = Art(name + i);
		return list;
	}

	// an object under parent (keeping its local placement), UI when the parent is UI, with these components;
	// parented before the components are added, so parts of a prefab template stay outside the scene
	public static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
		{
			g.transform.SetParent(parent.transform, false);
			if (parent.transform is RectTransform) g.AddComponent<RectTransform>();
		}
		foreach (Type c in components) g.AddComponent(c);
		return g;
	}

	public static T Add<T>(string name, GameObject parent, params Type[] more) where T : Component
	{
		return Obj(name, parent, more).AddComponent<T>();
	}

	public static GameObject At(this GameObject g, float x, float y)
	{
		g.transform.localPosition = new Vector3(x, y, g.transform.localPosition.z);
		return g;
	}

	public static GameObject Off(this GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	public static Text Txt(string name, GameObject parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static Image Img(string name, GameObject parent)
	{
		Image i = Add<Image>(name, parent);
		i.sprite = Art(name);
		return i;
	}

	// a pressable button (with the click sound) and, when given, a label Text named NAME+"Text"
	public static Button Btn(string name, GameObject parent, UnityAction onClick = null, string label = null)
	{
		Button b = Obj(name, parent, typeof(Image), typeof(Button), typeof(ButtonClick)).GetComponent<Button>();
		b.GetComponent<Image>().sprite = Art(name);
		if (onClick != null) b.onClick.AddListener(onClick);
		if (label != null) Txt(name + "Text", b.gameObject, label);
		return b;
	}

	// a button whose Facebook state is shown by a FacebookStatus; the call gets that component
	public static Button Fb(string name, GameObject parent, FacebookStatus.fbStatus status, bool normalOff, Action<FacebookStatus> call)
	{
		Button b = Btn(name, parent, null, name);
		FacebookStatus fb = b.gameObject.AddComponent<FacebookStatus>();
		fb.status = status;
		fb.normalOff = normalOff;
		b.onClick.AddListener(() => call(fb));
		return b;
	}

	// a popup: the root object and its panel, which bounces in and (Close) out, hiding the root
	public static GameObject Window(string name, GameObject parent, out Bounce bounce)
	{
		GameObject root = Obj(name, parent);
		GameObject panel = Obj(name + "Panel", root);
		((RectTransform)panel.transform).sizeDelta = new Vector2(600, 800);
		bounce = panel.AddComponent<Bounce>();
		return panel;
	}

	public static GameObject Root(string name = "Canvas")
	{
		return Obj(name, null, typeof(Canvas));
	}

	public static Camera Cam()
	{
		Camera c = Add<Camera>("Main Camera", null);
		c.tag = "MainCamera";
		c.transform.position = new Vector3(0, 0, -10);
		return c;
	}

	// a prefab template (outside the scene, Instantiate makes live copies)
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject g = Host.Prefab(name);
		foreach (Type c in components) g.AddComponent(c);
		return g;
	}

	public static GameObject SpritePrefab(string name)
	{
		GameObject g = Prefab(name, typeof(SpriteRenderer));
		g.GetComponent<SpriteRenderer>().sprite = Art(name);
		return g;
	}

	public static SpriteRenderer Spr(string name, GameObject parent)
	{
		SpriteRenderer s = Add<SpriteRenderer>(name, parent);
		s.sprite = Art(name);
		return s;
	}

	// an order mark of an end window: good and bad images and the count text
	public static OrderMark Mark(string name, GameObject parent)
	{
		OrderMark m = Add<OrderMark>(name, parent);
		m.done = Img(name + "Done", m.gameObject);
		m.fail = Img(name + "Fail", m.gameObject);
		m.result = Txt(name + "Count", m.gameObject);
		return m;
	}
}
