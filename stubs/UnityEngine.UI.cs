// Stand-in for Unity's UI module (UnityEngine.UI: Graphic, Text, Image, Button, Shadow; Canvas,
// CanvasRenderer): the components keep what is set on them; a Button's onClick is a plain event list.
// Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }


    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool overrideSorting;
    }

    public class CanvasRenderer : Component { }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
    }
}

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material;
        /// <summary>
        /// The alpha is set on color at once and duration is ignored; Unity tweens the
        /// CanvasRenderer's alpha over the duration and leaves color as it is.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
    }

    public class MaskableGraphic : Graphic { }


    public class TextGenerator
    {
        /// <summary>
        /// Stays 0 here, since no text is laid out; Unity fills it with the size that best fit
        /// chose.
        /// </summary>
        public int fontSizeUsedForBestFit;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40, resizeTextMinSize = 10;
        public TextGenerator cachedTextGenerator { get { return generator; } }
        readonly TextGenerator generator = new TextGenerator();
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
        public float fillAmount = 1;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
    }

    public class Button : Selectable { }

    public abstract class BaseMeshEffect : UIBehaviour
    {
    }

    // Copies a block of vertices, offset and tinted: the effect a text outline is built from.
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);
        public bool useGraphicAlpha = true;
        protected Shadow() { }
        public virtual void ModifyVertices(List<UIVertex> verts) { }
        protected void ApplyShadow(List<UIVertex> verts, Color color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex v = verts[i];
                verts.Add(v);
                v.position = new Vector3(v.position.x + x, v.position.y + y, v.position.z);
                Color c = color;
                if (useGraphicAlpha) c.a = c.a * verts[i].color.a;
                v.color = c;
                verts[i] = v;
            }
        }
    }

    public class Outline : Shadow { }
}
