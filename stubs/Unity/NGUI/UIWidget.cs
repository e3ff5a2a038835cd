// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UI2DSprite) and their art holders (UIAtlas, UIFont): state only, nothing is drawn.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    public virtual float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Center }

    [SerializeField] Color mColor = Color.white;
    [SerializeField] Pivot mPivot = Pivot.Center;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;
    [SerializeField] int mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }

    // as NGUI: the rect's corner (x, y) and size place the widget by its pivot
    public void SetRect(float x, float y, float width, float height)
    {
        float px = mPivot == Pivot.Center ? 0.5f : 0f;
        float py = mPivot == Pivot.Center ? 0.5f : 1f;
        Vector3 pos = transform.localPosition;
        pos.x = (float)Math.Floor(x + width * px + 0.5f);
        pos.y = (float)Math.Floor(y + height * py + 0.5f);
        transform.localPosition = pos;
        mWidth = (int)Math.Floor(width + 0.5f);
        mHeight = (int)Math.Floor(height + 0.5f);
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3((float)Math.Round(pos.x), (float)Math.Round(pos.y), (float)Math.Round(pos.z));
    }

    // no colliders here: a tap reaches any active object
    public void ResizeCollider() { }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ResizeHeight }

    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
    [SerializeField] UIFont mFont;
    // a placeholder label had its font set by the missing prefab: blank art
    public UIFont bitmapFont
    {
        get
        {
            if (mFont == null && gameObject.m_Grows)
                mFont = new GameObject("font", false, null).AddComponent<UIFont>();
            return mFont;
        }
        set { mFont = value; }
    }
    [field: SerializeField] public Overflow overflowMethod { get; set; }
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced }

    [SerializeField] Type mType;
    public virtual Type type { get { return mType; } set { mType = value; } }
}

public class UISprite : UIBasicSprite
{
    [field: SerializeField] public UIAtlas atlas { get; set; }
    [field: SerializeField] public string spriteName { get; set; }

    // the atlas is blank art: its sprites hold no pixels; a placeholder sprite had its atlas set by the missing prefab
    public UISpriteData GetAtlasSprite() { return atlas == null && !gameObject.m_Grows ? null : new UISpriteData(); }
}

public class UISpriteData
{
    public int width;
    public int height;
}

public class UITexture : UIBasicSprite
{
    [field: SerializeField] public Texture mainTexture { get; set; }
}

public class UI2DSprite : UIBasicSprite
{
    [field: SerializeField] public Sprite sprite2D { get; set; }
}

public class UIAtlas : MonoBehaviour
{
    // blank art: a placeholder atlas holds every sprite asked of it, blank
    public UISpriteData GetSprite(string name) { return new UISpriteData(); }
}

public class UIFont : MonoBehaviour
{
    [SerializeField] Font mDynamicFont = new Font();   // blank art
    public Font dynamicFont { get { return mDynamicFont; } set { mDynamicFont = value; } }
}
