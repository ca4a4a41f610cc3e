// Stand-in for Unity's UI package (UnityEngine.UI): Graphic and its Text, Image and RawImage, with CrossFadeAlpha fading over frames.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private static Material s_DefaultMaterial;
        private Color m_Color = Color.white;
        private CanvasRenderer m_CanvasRenderer;
        private bool m_Fading;
        private bool m_FadeIgnoreTimeScale;
        private float m_FadeFrom;
        private float m_FadeTo;
        private float m_FadeDuration;
        private float m_FadeElapsed;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual Material material
        {
            get { return s_DefaultMaterial ?? (s_DefaultMaterial = new Material(Shader.Find("UI/Default"))); }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null)
                    m_CanvasRenderer = GetComponent<CanvasRenderer>();
                if (m_CanvasRenderer == null)
                    m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
                return m_CanvasRenderer;
            }
        }

        // Like the engine's tween: starts from the renderer's current alpha, takes its first step at once, then one per frame.
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            m_Fading = false;
            if (canvasRenderer.GetAlpha() == alpha)
                return;
            if (!gameObject.activeInHierarchy)
            {
                canvasRenderer.SetAlpha(alpha);
                return;
            }
            m_FadeFrom = canvasRenderer.GetAlpha();
            m_FadeTo = alpha;
            m_FadeDuration = duration;
            m_FadeElapsed = 0f;
            m_FadeIgnoreTimeScale = ignoreTimeScale;
            m_Fading = true;
            StepFade();
        }

        protected virtual void Update()
        {
            if (m_Fading)
                StepFade();
        }

        private void StepFade()
        {
            if (m_FadeElapsed >= m_FadeDuration)
            {
                canvasRenderer.SetAlpha(m_FadeTo);
                m_Fading = false;
                return;
            }
            m_FadeElapsed += m_FadeIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            canvasRenderer.SetAlpha(Mathf.Lerp(m_FadeFrom, m_FadeTo, Mathf.Clamp01(m_FadeElapsed / m_FadeDuration)));
        }
    }

    public class Text : Graphic
    {
        private string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : Graphic
    {
        private Sprite m_Sprite;
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : Graphic
    {
        private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Rect uvRect
        {
            get { return m_UVRect; }
            set { m_UVRect = value; }
        }
    }
}
