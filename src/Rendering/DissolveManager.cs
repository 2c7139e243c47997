/*
 * Drives a UI image's dissolve by writing the blend amount into the image's red colour channel,
 * and the same colour into an optional TextMeshPro label. Initialize finds or adds the Image and,
 * when the image still uses its default material, gives it a new material built from the dissolve
 * shader. The Blend setter is the only place the colour is written. Enabling and disabling both
 * reset the blend to zero, and the timeline mixer sets it each frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Timeline;
using UnityEngine.UI;

namespace Assets.Code.Rendering
{
    [ExecuteAlways]
    [RequireComponent(typeof(Image))]
    public class DissolveManager : MonoBehaviour
    {
        private const string SHADER = "VFX/UI/UIInkDissolve";

        public TMP_Text m_TMP;
        public bool m_Invert;
        /// <summary>
        /// Last applied blend; the setter skips all work when the new value equals it.
        /// </summary>
        private float m_Blend;

        private Image m_Image;
        private Material m_Material;
        private bool m_SentWarningLog;
        private bool m_Initialized;

        private void OnEnable()
        {
            Initialize();
            // m_Blend may already be 0, so make the setter apply the zero state to the image.
            m_Blend = -1;
            Blend = 0;
        }

        private void OnDisable()
        {
            Blend = 0;
        }

        /// <summary>
        /// Runs fully only once unless reload is true, and each step fills only what is still
        /// missing, so repeated calls keep existing components and materials.
        /// </summary>
        private void Initialize(bool reload = false)
        {
            if (!m_Initialized || reload)
            {
                if (!m_Image)
                    m_Image = GetComponent<Image>();

                if (!m_Image)
                {
                    m_Image = gameObject.AddComponent<Image>();
                    // A freshly added image is stretched over its parent so the dissolve covers
                    // the screen.
                    m_Image.FillScreen();
                }

                if (m_Image && !m_Material)
                {
                    m_Material = m_Image.material;
                    // Only an image still on its default material gets the new shader material; an
                    // image with a custom material keeps it.
                    if (m_Material == m_Image.defaultMaterial)
                    {
                        m_Material = new Material(Shader.Find(SHADER));
                        m_Image.material = m_Material;
                    }
                }
                m_Initialized = true;
            }
        }

        public float Blend
        {
            get => m_Blend;
            set
            {
                // Equal values return early, which is why OnEnable sets -1 before setting 0.
                if (m_Blend != value)
                {
                    m_Blend = value;
                    Initialize();
                    if (m_Image)
                    {
                        // With m_Invert, a blend of 0.3 writes red 0.7; green and blue are forced
                        // to 1 and alpha is kept from the image.
                        Color newColor = new Color(m_Invert ? 1 - m_Blend : m_Blend, 1, 1, m_Image.color.a);
                        m_Image.color = newColor;
                        if (m_TMP)
                            m_TMP.color = newColor;
                    }
                    else if (!m_SentWarningLog)
                    {
                        Debug.LogWarningFormat("DissolveManager on {0} has no image, I have no idea how that happened because it's a required component but you should look into that!", name);
                        // Keeps the warning to once per component instead of every frame.
                        m_SentWarningLog = true;
                    }
                }
            }
        }

        /// <summary>
        /// Lets the timeline record and restore the image and text colours it drives in edit mode.
        /// </summary>
        public void AddPlayableProperties(IPropertyCollector propertyCollector)
        {
            // May add the Image, so the colour property below exists before the timeline records
            // it.
            Initialize();
            propertyCollector.AddFromName<Image>(gameObject, "m_Color");
            if (m_TMP)
                propertyCollector.AddFromName<TMP_Text>(m_TMP.gameObject, "m_fontColor");
        }
    }
}
