// Stand-in for the NGUI plug-in: widgets as components that hold their values (text, sprite names, alpha, sizes);
// nothing is drawn. Only the members the game calls.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight
	}

	public Color color = Color.white;
	public float alpha = 1f;
	public int width = 100;
	public int height = 100;
	public int depth;
	public Pivot pivot = Pivot.Center;

	public virtual void MakePixelPerfect()
	{
	}

	public void SetRect(float x, float y, float width, float height)
	{
		transform.localPosition = new Vector3(x, y, transform.localPosition.z);
		this.width = (int)width;
		this.height = (int)height;
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;

	/// <summary>Nothing is laid out: one character takes fontSize pixels.</summary>
	public Vector2 printedSize
	{
		get { return new Vector2(text.Length * fontSize, fontSize); }
	}
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
	public int depth;
	public UIDrawCall.Clipping clipping;

	public void Invalidate(bool includeChildren)
	{
	}
}

public class UIDrawCall
{
	public enum Clipping
	{
		None, SoftClip
	}
}

public class UISpriteData
{
	public string name;
}

/// <summary>A blank atlas: it answers every sprite name with a blank sprite.</summary>
public class UIAtlas : MonoBehaviour
{
	public UISpriteData GetSprite(string name)
	{
		return new UISpriteData { name = name };
	}
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick
	}
}

public class UIScrollView : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
}

public static class NGUITools
{
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		return go.GetComponent<BoxCollider>();
	}
}
