// Stand-ins for the UI packages the scripts use (UnityEngine.UI, UnityEngine.EventSystems and
// TextMeshPro): no renderer; a text tells the trace when it or its style changes.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace TMPro
{
    [System.Flags]
    public enum FontStyles
    {
        Normal = 0,
        Italic = 2
    }

    public class TextMeshProUGUI : Behaviour
    {
        string shown = string.Empty;
        public Color color;
        public float fontSize = 36;
        public float fontSizeMax = 72;
        FontStyles style;

        public FontStyles fontStyle
        {
            get => style;
            set
            {
                if (value == style) return;
                style = value;
                if (!Engine.Building) Engine.Trace("[style] " + name + ": " + value);
            }
        }

        public string text
        {
            get => shown;
            set
            {
                if (value == shown) return;
                shown = value;
                if (!Engine.Building) Engine.Trace("[text] " + name + ": " + value.Replace("\n", "\\n"));
            }
        }

        /// <summary>No mesh is built; the auto-sized font keeps its size.</summary>
        public void ForceMeshUpdate() { }
    }
}
