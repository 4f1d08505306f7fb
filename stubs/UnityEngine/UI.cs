// Stand-in for UnityEngine.UI: Graphic, Image, Text, Button and the CanvasRenderer whose alpha
// CrossFadeAlpha sets. Nothing is drawn.
using System;

namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        private float alpha = 1;

        public float GetAlpha() { return alpha; }
        public void SetAlpha(float alpha) { this.alpha = alpha; }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public class Graphic : MonoBehaviour
    {
        private Material graphicMaterial;

        /// <summary>
        /// Each graphic makes its own Material on first read; in Unity a graphic without one
        /// returns the shared default material.
        /// </summary>
        public Material material { get { return graphicMaterial ?? (graphicMaterial = new Material()); } }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }

        /// <summary>No fade is drawn: the renderer keeps the alpha it fades to.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            canvasRenderer.SetAlpha(alpha);
        }
    }

    public class Image : Graphic
    {
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }

        private float amount = 1;

        public Sprite sprite;
        public FillMethod fillMethod = FillMethod.Radial360;
        public int fillOrigin;

        public float fillAmount
        {
            get { return amount; }
            set { amount = Math.Max(0f, Math.Min(1f, value)); }
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public Font font;

        protected virtual void Start() { }
    }

    public class Button : MonoBehaviour { }
}
