// A plain stand-in for Unity's engine (UnityEngine, UnityEngine.UI), not the engine: UI components keep state only; nothing is drawn.
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        float alpha = 1f;
        public float GetAlpha() => alpha;
        public void SetAlpha(float alpha) => this.alpha = alpha;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : MonoBehaviour
    {
        CanvasRenderer cr;
        bool fading, unscaled;
        float from, to, duration, elapsed;

        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
        public CanvasRenderer canvasRenderer => cr != null ? cr : cr = GetComponent<CanvasRenderer>();

        // Moves the canvasRenderer's alpha linearly to alpha over duration seconds; a new call replaces the running fade.
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fading = duration > 0f;
            if (!fading) { canvasRenderer.SetAlpha(alpha); return; }
            from = canvasRenderer.GetAlpha(); to = alpha; this.duration = duration; elapsed = 0f; unscaled = ignoreTimeScale;
        }

        /// <summary>
        /// Unity runs CrossFadeAlpha as a tween coroutine; this stub steps the fade in Update, by
        /// the fixed frame time from the Time stub.
        /// </summary>
        void Update()
        {
            if (!fading) return;
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            fading = elapsed < duration;
            canvasRenderer.SetAlpha(Mathf.Lerp(from, to, elapsed / duration));
        }
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn { get; set; }
    }
}
