/*
 * Shows an answer button's result and lays out its text pieces. OnEnable and OnDisable hide both
 * result markers, so each activation starts blank. SetCorrectAnswersObj or SetWrongAnswerObj then
 * reveals one marker and locks the button, and only OnDisable makes it clickable again. The text
 * methods work on the serialized m_textList and m_rectTransformList, which SetTextSize arranges
 * for two, three or four pieces.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel_Game
{
    public class ProblemButton : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_correctAnswersObj;
        [SerializeField]
        private GameObject m_wrongAnswerObj;

        /// <summary>
        /// Looked up lazily on the same GameObject. The Set…Obj methods use it without a null
        /// check, so they rely on OnEnable having run first.
        /// </summary>
        private Button m_button;

        [SerializeField]
        private List<Text> m_textList;

        [SerializeField]
        public RectTransform[] m_rectTransformList;

        private void OnEnable()
        {
            if (m_button == null)
            {
                m_button = GetComponent<Button>();
            }

            m_correctAnswersObj.SetActive(false);
            m_wrongAnswerObj.SetActive(false);
        }

        private void OnDisable()
        {
            if (m_button == null)
            {
                m_button = GetComponent<Button>();
            }

            // Only the disable path restores interactability, so a button locked by a result stays
            // locked until the object is turned off and on again.
            m_button.interactable = true;
            m_correctAnswersObj.SetActive(false);
            m_wrongAnswerObj.SetActive(false);
        }

        public void SetCorrectAnswersObj()
        {
            m_button.interactable = false;
            m_correctAnswersObj.SetActive(true);
        }

        public void SetWrongAnswerObj()
        {
            m_button.interactable = false;
            m_wrongAnswerObj.SetActive(true);
        }

        /// <summary>
        /// Entry i of newRotation goes to text i, so the array must not be longer than m_textList.
        /// Texts beyond its length keep their current angles.
        /// </summary>
        public void SetTextRotation(Vector3[] newRotation)
        {
            for (int i = 0; i < newRotation.Length; i++)
            {
                m_textList[i].transform.localEulerAngles = newRotation[i];
            }
        }

        public void RemoveText()
        {
            for (int i = 0; i < m_textList.Count; i++)
            {
                m_textList[i].text = string.Empty;
            }
        }

        /// <summary>
        /// Each case picks which of the first four rects are visible and sets their horizontal edge
        /// offsets in steps of 60. The y offsets go back to zero because newSizeDelta.y stays 0.
        /// Any length other than 2, 3 or 4 changes nothing. Every case touches indexes 0 to 3, so
        /// the array needs at least four entries.
        /// </summary>
        public void SetTextSize(int length)
        {
            Vector2 newSizeDelta = Vector2.zero;

            switch (length)
            {
                case 2:
                    m_rectTransformList[0].gameObject.SetActive(true);
                    m_rectTransformList[1].gameObject.SetActive(true);
                    m_rectTransformList[2].gameObject.SetActive(false);
                    m_rectTransformList[3].gameObject.SetActive(false);
                    // With two pieces, rect 0 ends with x offsets (0, -60) and rect 1 with (60,
                    // 0). The first pulls its right edge in and the second pushes its left edge
                    // in.
                    newSizeDelta.x = 60f;
                    m_rectTransformList[1].offsetMin = newSizeDelta;
                    m_rectTransformList[1].offsetMax = Vector2.zero;
                    m_rectTransformList[0].offsetMin = Vector2.zero;
                    newSizeDelta.x = -60f;
                    m_rectTransformList[0].offsetMax = newSizeDelta;
                    break;
                case 3:
                    m_rectTransformList[0].gameObject.SetActive(true);
                    m_rectTransformList[1].gameObject.SetActive(true);
                    m_rectTransformList[2].gameObject.SetActive(true);
                    m_rectTransformList[3].gameObject.SetActive(false);
                    // With three pieces only the outer rects are inset by 120: rect 0 on the right
                    // and rect 2 on the left. Rect 1 keeps zero offsets.
                    newSizeDelta.x = 120f;
                    m_rectTransformList[2].offsetMin = newSizeDelta;
                    m_rectTransformList[2].offsetMax = Vector2.zero;
                    m_rectTransformList[1].offsetMin = Vector2.zero;
                    m_rectTransformList[1].offsetMax = Vector2.zero;
                    m_rectTransformList[0].offsetMin = Vector2.zero;
                    newSizeDelta.x = -120f;
                    m_rectTransformList[0].offsetMax = newSizeDelta;
                    break;
                case 4:
                    m_rectTransformList[0].gameObject.SetActive(true);
                    m_rectTransformList[1].gameObject.SetActive(true);
                    m_rectTransformList[2].gameObject.SetActive(true);
                    m_rectTransformList[3].gameObject.SetActive(true);

                    // Four pieces follow one pattern: rect i gets offsetMin.x = 60·i and
                    // offsetMax.x = -60·(3 − i). For example, rect 1 gets 60 and -120.
                    m_rectTransformList[0].offsetMin = Vector2.zero;
                    newSizeDelta.x = -180f;
                    m_rectTransformList[0].offsetMax = newSizeDelta;
                    newSizeDelta.x = 60f;
                    m_rectTransformList[1].offsetMin = newSizeDelta;
                    newSizeDelta.x = -120f;
                    m_rectTransformList[1].offsetMax = newSizeDelta;

                    newSizeDelta.x = 120f;
                    m_rectTransformList[2].offsetMin = newSizeDelta;
                    newSizeDelta.x = -60f;
                    m_rectTransformList[2].offsetMax = newSizeDelta;

                    newSizeDelta.x = 180f;
                    m_rectTransformList[3].offsetMin = newSizeDelta;
                    m_rectTransformList[3].offsetMax = Vector2.zero;

                    break;
            }
        }




    }

}
