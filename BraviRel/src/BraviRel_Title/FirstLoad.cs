/*
 * Waits until DataSetManager's first-load time has passed, then runs the auto-login check once.
 */
using UnityEngine;

namespace BraviRel_Title
{
	public class FirstLoad : MonoBehaviour
	{
		float m_count;
		bool m_isOne;

		void Update()
		{
			m_count += Time.deltaTime;
			if (m_count > BraviRel.DataSetManager.Instance.GetFirstLoadTime && !m_isOne) {
				BraviRel.DataManagementManager.Instance.AutoLoginCheck ();
				m_isOne = true;
			}
		}
	}
}
