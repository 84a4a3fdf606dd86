/*
 * One of a row of seven buttons laid out side by side under a root rect, one per UpdateButtonType.
 * A click raises the static OnButtonClick event, which every enabled button listens to. Each
 * button then hides its Image if the clicked type is its own and shows it otherwise, so the hidden
 * Image marks the selected button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class UpdateFeedbackTypeButton : MonoBehaviour
    {
        /// <summary>
        /// Declaration order is the column index used in Update, from all at 0 to word at 6.
        /// </summary>
        public enum UpdateButtonType { all, focus ,meditation, zen, nationalFlag, shooting, word}
        public delegate void FeedbackTypeButtonEvent(UpdateButtonType updateButtonType);
        public static event FeedbackTypeButtonEvent OnButtonClick;

        public RectTransform rootRectTransform;
        private RectTransform thisRectTransform;
        public UpdateButtonType m_fButtonType;
        private Button m_button;
        [SerializeField]
        private Image m_image;
        private Vector2 m_vec2 = Vector2.zero;

        private void Awake()
        {
            thisRectTransform = transform.GetComponent<RectTransform>();
        }

        // Use this for initialization
        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps disabled buttons out of the
            // selection update.
            OnButtonClick += SetImage;
            if (m_button == null)
            {
                m_button = GetComponent<Button>();
            }
            m_button.onClick.AddListener(() => {
                if(OnButtonClick != null)
                {
                    OnButtonClick(m_fButtonType);
                }
            });
            if(m_fButtonType == UpdateButtonType.all)
            {
                m_image.enabled = false;
            }
            else
            {
                m_image.enabled = true;
            }
        }

        void OnDisable()
        {
            OnButtonClick -= SetImage;
            m_button.onClick.RemoveAllListeners();
            m_image.enabled = true;
        }

        void Update()
        {
            // Example: a root 700 wide gives each button 100 by 100, and shooting (index 5) sits
            // at x = 500.
            m_vec2.x = rootRectTransform.rect.width / 7f;
            m_vec2.y = 100f;
            thisRectTransform.sizeDelta = m_vec2;
            Vector2 vec2 = Vector2.zero;
            vec2.x = m_vec2.x * (int)m_fButtonType;
            thisRectTransform.anchoredPosition = vec2;
        }

        private void SetImage(UpdateButtonType updateButtonType)
        {
            if(updateButtonType == m_fButtonType)
            {
                m_image.enabled = false;
            }
            else
            {
                m_image.enabled = true;
            }
            
        }
    }
}
