// Stand-in for NGUI's widgets and panels (UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas,
// UIPanel, UIDrawCall, UIRoot): they keep the values the game sets and reads back; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }

	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

// The sprite names an atlas holds (filled by whoever builds the atlas); UISpriteAnimation reads them.
public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect
{
	public float panelAlpha = 1f;
	public int depth;
	public Vector2 clipOffset;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;

	public override float alpha { get { return panelAlpha; } set { panelAlpha = value; } }
}

public class UIRoot : MonoBehaviour
{
	public int maximumHeight = 1536;
}
