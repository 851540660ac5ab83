// Stand-in for NGUI's widgets, panels, event listener and helpers: UIRect, UIWidget, UILabel,
// UISprite, UIPanel, UIGrid, UIEventListener, NGUITools. They hold what the scripts set; the host
// reads them to draw its screen.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize = 16;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
	public void MakePixelPerfect() { }
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
	public float height { get { return baseClipRegion.w; } }
}

/// <summary>Places its children one cell apart, in child order, when it starts: maxPerLine to a
/// row, or all in one row when it is 0.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	void Start()
	{
		for (int i = 0; i < transform.childCount; i++) {
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			transform.GetChild(i).localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0);
		}
	}
}

/// <summary>Turns the OnPress/OnClick/OnDrag/OnDragEnd messages an object receives into
/// delegate calls.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;
	public VoidDelegate onDragEnd;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	/// <summary>Instantiates a prefab under a parent, at its origin with unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3(1, 1, 1);
		return go;
	}

	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }

	public static void DestroyChildren(Transform t)
	{
		for (int i = 0; i < t.childCount; i++) Object.Destroy(t.GetChild(i).gameObject);
	}
}
