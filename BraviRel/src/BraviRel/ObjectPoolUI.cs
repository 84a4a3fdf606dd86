/*
 * Holds references to UI objects handed in by callers so they can be looked up and switched later.
 * Popup windows are stored through Set properties and checked with Is properties. They are fetched
 * through Get members that move the popup to the last sibling slot so it draws above its siblings,
 * and the text popups also fill in their title and contents. Other UI objects sit in one list
 * keyed by object name, from which ActivateObjectUI turns on the matching entry and turns off the
 * rest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class ObjectPoolUI
    {
        //나타나거나 또는 원래 Scene에 있었던 놈들
        private List<GameObject> m_gameObjectUI;

        //SignupAuthenticationMenu
        private GameObject m_successPopupWindow;
        /// <summary>
        /// Title and contents Text of the success popup, filled lazily by GetSuccessPopupWindow on
        /// its first call and reused afterwards; the fail, query and Bluetooth pairs below follow
        /// the same pattern.
        /// </summary>
        private Text m_successPopupWindowTitle;
        private Text m_successPopupWindowContents;

        private GameObject m_failPopupWindow;
        private Text m_failPopupWindowTitle;
        private Text m_failPopupWindowContents;

        private GameObject m_queryPopupWindow;
        private Text m_queryPopupWindowTitle;
        private Text m_queryPopupWindowContents;

        private GameObject m_bluetoothPopupWindow;
        private Text m_bluetoothPopupWindowTitle;
        private Text m_bluetoothPopupWindowContents;

        /// <summary>
        /// These three popups carry no text fields here; their Get properties only bring the object
        /// to the front.
        /// </summary>
        private GameObject m_mindwaveMobileConnectionError;
        private GameObject m_mindwaveMobileConnectionFailed;
        private GameObject m_mindwaveMobileDisConnected;

        public ObjectPoolUI()
        {
            // The list starts empty; SetGameObjectUI is the only way entries are added.
            m_gameObjectUI = new List<GameObject>();
        }

        /// <summary>
        /// Write-only: stores the popup object as given, replacing any earlier one; the cached Text
        /// fields are left as they are.
        /// </summary>
        public GameObject SetFailPopupWindow
        {
            set
            {
                m_failPopupWindow = value;
            }
        }

        /// <summary>
        /// Uses Unity's overloaded comparison, so a popup that was set and then destroyed also
        /// reads as false; callers can check this before calling the matching Get.
        /// </summary>
        public bool IsFailPopupWindow
        {
            get
            {
                return m_failPopupWindow != null;
            }
        }

        public GameObject SetSuccessPopupWindow
        {
            set
            {
                m_successPopupWindow = value;
            }
        }

        public bool IsSuccessPopupWindow
        {
            get
            {
                return m_successPopupWindow != null;
            }
        }

        public GameObject SetQueryPopupWindow
        {
            set
            {
                m_queryPopupWindow = value;
            }
        }

        public bool IsQueryPopupWindow
        {
            get
            {
                return m_queryPopupWindow != null;
            }
        }

        public GameObject SetMindwaveMobileConnectionError
        {
            set
            {
                m_mindwaveMobileConnectionError = value;
            }
        }

        /// <summary>
        /// Reading this has a side effect: the popup becomes the last child of its parent, which in
        /// Unity UI draws it above its siblings. It throws if nothing was set, so check
        /// IsMindwaveMobileConnectionError first.
        /// </summary>
        public GameObject GetMindwaveMobileConnectionError
        {
            get{
                m_mindwaveMobileConnectionError.transform.SetAsLastSibling();
                return m_mindwaveMobileConnectionError;
            }
        }

        public bool IsMindwaveMobileConnectionError
        {
            get
            {
                return m_mindwaveMobileConnectionError != null;
            }
        }

        public GameObject SetMindwaveMobileConnectionFailed
        {
            set
            {
                m_mindwaveMobileConnectionFailed = value;
            }
        }

        /// <summary>
        /// Same front-moving read as GetMindwaveMobileConnectionError, for the connection-failed
        /// popup.
        /// </summary>
        public GameObject GetMindwaveMobileConnectionFailed
        {
            get{
                m_mindwaveMobileConnectionFailed.transform.SetAsLastSibling();
                return m_mindwaveMobileConnectionFailed;
            }
        }

        public bool IsMindwaveMobileConnectionFailed
        {
            get
            {
                return m_mindwaveMobileConnectionFailed != null;
            }
        }

        public GameObject SetMindwaveMobileDisConnected
        {
            set
            {
                m_mindwaveMobileDisConnected = value;
            }
        }

        public GameObject GetMindwaveMobileDisConnected
        {
            get{
                m_mindwaveMobileDisConnected.transform.SetAsLastSibling();
                return m_mindwaveMobileDisConnected;
            }
        }

        public bool IsMindwaveMobileDisConnected
        {
            get
            {
                return m_mindwaveMobileDisConnected != null;
            }
        }

        public GameObject SetBluetoothPopupWindow
        {
            set
            {
                m_bluetoothPopupWindow = value;
            }
        }

        public bool IsBluetoothPopupWindow
        {
            get
            {
                return m_bluetoothPopupWindow != null;
            }
        }

        /// <summary>
        /// On the first call, finds the popup's Text children and decides which one is the title:
        /// if the first one found is named "Title", index 0 is the title and 1 the contents,
        /// otherwise the reverse. For example, children found as [Contents, Title] take the else
        /// branch and Title becomes textArr[1]. The popup must have been set and hold at least two
        /// active Text children, since GetComponentsInChildren skips inactive ones by default.
        /// Later calls reuse the cached Text, move the popup to the front and overwrite both
        /// strings.
        /// </summary>
        public GameObject GetSuccessPopupWindow(string title, string contents)
        {
            if (m_successPopupWindowTitle == null || m_successPopupWindowContents == null) {
                Text[] textArr = m_successPopupWindow.GetComponentsInChildren<Text>();
                //I have a doubt about varaible postion in the Text array
                if (textArr[0].name.Equals("Title"))
                {
                    m_successPopupWindowTitle = textArr[0];
                    m_successPopupWindowContents = textArr[1];//contents
                }
                else //In case, Contents text is precedence of Title text
                {
                    m_successPopupWindowTitle = textArr[1];
                    m_successPopupWindowContents = textArr[0];//contents
                }
            }
            m_successPopupWindow.transform.SetAsLastSibling();//Just hierarchy 
            m_successPopupWindowTitle.text = title;
            m_successPopupWindowContents.text = contents;
            return m_successPopupWindow;
        }

        /// <summary>
        /// Same lookup, caching and front-moving as GetSuccessPopupWindow, applied to the query
        /// popup.
        /// </summary>
        public GameObject GetQueryPopupWindow(string title, string contents)
        {
            if (m_queryPopupWindowTitle == null || m_queryPopupWindowContents == null)
            {
                Text[] textArr = m_queryPopupWindow.GetComponentsInChildren<Text>();
                //I have a doubt about varaible postion in the Text array
                if (textArr[0].name.Equals("Title"))
                {
                    m_queryPopupWindowTitle = textArr[0];
                    m_queryPopupWindowContents = textArr[1];//contents
                }
                else //In case, Contents text is precedence of Title text
                {
                    m_queryPopupWindowTitle = textArr[1];
                    m_queryPopupWindowContents = textArr[0];//contents
                }
            }
            m_queryPopupWindow.transform.SetAsLastSibling();//Just hierarchy 
            m_queryPopupWindowTitle.text = title;
            m_queryPopupWindowContents.text = contents;
            return m_queryPopupWindow;
        }

        /// <summary>
        /// Same steps as GetSuccessPopupWindow, for the fail popup.
        /// </summary>
        public GameObject GetFailPopupWindow(string title, string contents)
        {
            if (m_failPopupWindowTitle == null || m_failPopupWindowContents == null)
            {
                Text[] textArr = m_failPopupWindow.GetComponentsInChildren<Text>();
                //I have a doubt about varaible postion in the Text array
                if (textArr[0].name.Equals("Title"))
                {
                    m_failPopupWindowTitle = textArr[0];
                    m_failPopupWindowContents = textArr[1];//contents
                }
                else //In case, Contents text is precedence of Title text
                {
                    m_failPopupWindowTitle = textArr[1];
                    m_failPopupWindowContents = textArr[0];//contents
                }
            }
            m_failPopupWindow.transform.SetAsLastSibling();//Just hierarchy 
            m_failPopupWindowTitle.text = title;
            m_failPopupWindowContents.text = contents;
            return m_failPopupWindow;
        }

        /// <summary>
        /// Same steps as GetSuccessPopupWindow, for the Bluetooth popup.
        /// </summary>
        public GameObject GetBluetoothPopupWindow(string title, string contents)
        {
            if (m_bluetoothPopupWindowTitle == null || m_bluetoothPopupWindowContents == null)
            {
                Text[] textArr = m_bluetoothPopupWindow.GetComponentsInChildren<Text>();
                //I have a doubt about varaible postion in the Text array
                if (textArr[0].name.Equals("Title"))
                {
                    m_bluetoothPopupWindowTitle = textArr[0];
                    m_bluetoothPopupWindowContents = textArr[1];//contents
                }
                else //In case, Contents text is precedence of Title text
                {
                    m_bluetoothPopupWindowTitle = textArr[1];
                    m_bluetoothPopupWindowContents = textArr[0];//contents
                }
            }
            m_bluetoothPopupWindow.transform.SetAsLastSibling();//Just hierarchy 
            m_bluetoothPopupWindowTitle.text = title;
            m_bluetoothPopupWindowContents.text = contents;
            return m_bluetoothPopupWindow;
        }

        //---------------------Special character delimiter------------------------//
        public GameObject SetGameObjectUI
        {
            set
            {
                // Appends without checking names, so two objects with the same name can both be
                // registered.
                m_gameObjectUI.Add(value);
            }
        }

        public GameObject GetGameObjectUI(string name)
        {
            // Returns null when no registered object has the name; SingleOrDefault throws if two
            // or more share it.
            return m_gameObjectUI.Where(x => x.name == name).SingleOrDefault();
        }
        /// <summary>
        /// name값을 가지는 UI오브젝트 외에 다른 UI들의 Active를 modify 해줌
        /// </summary>
        /// <param name="name"> 활성화 해줄 GameObject UI의 이름</param>
        public void ActivateObjectUI(string name)
        {
            // Example: with MainMenu, OtherMenu and Login registered and name "Login", MainMenu is
            // turned off, OtherMenu is left as it is and Login is turned on. With a name that
            // matches nothing, every entry except OtherMenu is turned off.
            for (int i = 0; i < m_gameObjectUI.Count; ++i)
            {
                // The object named after StateUI.OtherMenu is never switched here, so it keeps
                // whatever active state it had.
                if(m_gameObjectUI[i].transform.name.Equals(BraviRelUIManager.StateUI.OtherMenu.ToString()))
                {
                    continue;
                }
                if (!m_gameObjectUI[i].transform.name.Equals(name))
                {
                    m_gameObjectUI[i].SetActive(false);
                }
                else if (m_gameObjectUI[i].transform.name.Equals(name))
                {
                    m_gameObjectUI[i].SetActive(true);
                }
            }
        }

        //Check this UI is created
        public bool IsCreateObjectUI(string name)
        {
            // True when any registered object has this name; whether that object is active is not
            // checked.
            return m_gameObjectUI.Any(p => p.name == name);
        }

    }
}//End of Namespace
