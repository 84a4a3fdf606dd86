using UnityEngine;

namespace BraviRel
{
    /// <summary>
    ///  로딩 초에 데이터 관련 정보 로딩해는 곳
    /// </summary>
    public class DataSetManager : MonoBehaviour
    {
        private static DataSetManager _instance;    // 인스턴스

        // 프로그램이 켜지고 1차적으로 데이터 값을 세팅할 시간 설정
        [SerializeField]
        private float m_firstLoadTime = 3f;

        /// <summary>
        ///  인스턴스 실행
        /// </summary>
        public static DataSetManager Instance
        {
            get
            {
                // Looks for an instance in the loaded scenes first and creates one only if none
                // exists.
                if (!_instance)
                {
                    _instance = FindObjectOfType(typeof(DataSetManager)) as DataSetManager;

                    if (!_instance)
                    {
                        // A created instance has no inspector value, so GetFirstLoadTime returns
                        // the field default of 3.
                        GameObject obj = new GameObject();
                        obj.name = "DataSetManager";
                        _instance = obj.AddComponent(typeof(DataSetManager)) as DataSetManager;
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        ///  첫 데이터 값 설정 기다리기. 
        /// </summary>
        public float GetFirstLoadTime
        {
            get
            {
                return m_firstLoadTime;
            }
        }
    }
}
