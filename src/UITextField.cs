/*
 * Shows text through a TextMesh and MeshRenderer that it adds if missing and hides in the
 * inspector. It copies its public settings into the TextMesh every frame, and in the editor
 * through OnDrawGizmos. With dropShadow set, Start clones the object as a black child, offset
 * slightly, to act as its shadow.
 */
using UnityEngine;

[AddComponentMenu( "EvmeLin/UITextField" )]
public class UITextField : MonoBehaviour
{
    public string text;
    public int fontSize = 30;
    public int relativeToSize = 1;
    public string fontName = "Arial";
    public TextAnchor anchor = TextAnchor.MiddleCenter;
    public Color color = Color.white;
    public bool dropShadow;
    public int shadowDistance = 0;
    [HideInInspector]
    public bool isTextEffect = false;

    private MeshRenderer meshRender;
    private TextMesh textMesh;

    private void Start()
    {
        ApplyComponent();

        // Drop Shadow
        if ( dropShadow && !isTextEffect )
        {
            GameObject shadowCopy = Instantiate( gameObject );
            shadowCopy.transform.parent = gameObject.transform;
            // The offset is divided by 100, so a shadowDistance of 2 gives (0.02, -0.02, 0.0001)
            // relative to the parent.
            shadowCopy.transform.localPosition = new Vector3( shadowDistance, -shadowDistance, 0.01f ) / 100f;

            UITextField textCopy = shadowCopy.GetComponent<UITextField>();
            textCopy.color = Color.black;
            // The clone's own Start runs later, so setting this flag now stops the clone from
            // making another shadow of itself.
            textCopy.isTextEffect = true;
        }
    }

    private void Update()
    {
        // This relies on Start having already called ApplyComponent, because textMesh stays null
        // until then.
        ApplyText();
    }

    public void OnDrawGizmos()
    {
        ApplyComponent();
        ApplyText();
    }

    public void ApplyText()
    {
        textMesh.fontSize = fontSize;
        textMesh.color = color;
        textMesh.text = text;

        // The size is scaled down by 100, so the default of 1 gives a characterSize of 0.01.
        textMesh.characterSize = relativeToSize / 100f;
    }

    public void ApplyComponent()
    {
        meshRender = gameObject.GetComponent<MeshRenderer>();

        if ( meshRender == null )
        {
            meshRender = gameObject.AddComponent<MeshRenderer>();
        }

        meshRender.hideFlags = HideFlags.HideInInspector;

        textMesh = gameObject.GetComponent<TextMesh>();

        if ( textMesh == null )
        {
            textMesh = gameObject.AddComponent<TextMesh>();
        }

        textMesh.hideFlags = HideFlags.HideInInspector;
        textMesh.anchor = anchor;

        // Names the object after at most ten characters of its text, so "Hello World!" gives
        // "TextField Hello Worl".
        if ( text.Length > 10 )
        {
            name = "TextField " + text.Substring( 0, 10 );
        }
        else
        {
            name = "TextField " + text;
        }

        ApplyText();
    }

    public void LoadFont()
    {
        ApplyComponent();
        Font font = (Font) Resources.Load( "Fonts/" + fontName );
        textMesh.font = font;
        // Uses the font's own material so the renderer draws that font's glyph texture.
        gameObject.GetComponent<Renderer>().material = font.material;
    }
}
