/*
 * Plays a cover animation around a UI change: when any of three managers raises
 * OnStartUiAnimation, the Run parameter is set, the callback runs 0.65 seconds later, and then Run
 * is cleared.
 */
using UnityEngine;
using BraviRelNetwork;
using BraviRel;
using System.Collections;

namespace BraviRel_Title
{
	public class TitleCover : MonoBehaviour
	{
		Animator m_animator;
		readonly string m_animatorParameters = "Run";
		/// <summary>
		/// One WaitForSeconds is reused for every run.
		/// </summary>
		WaitForSeconds m_wait = new WaitForSeconds(0.65f);

		/// <summary>
		/// True while idle; requests that arrive during a run are dropped rather than queued, so
		/// their callbacks never run.
		/// </summary>
		bool m_isOne = true;

		void OnEnable()
		{
			BraviRelNetworkManager.OnStartUiAnimation += AnimatorRun;
			BraviRelButtonManager.OnStartUiAnimation += AnimatorRun;
			BraviRel_Main.BraviRelButtonManager_Main.OnStartUiAnimation += AnimatorRun;

			if (m_animator == null) { m_animator = GetComponent<Animator> (); }
		}

		void OnDisable()
		{
			BraviRelNetworkManager.OnStartUiAnimation -= AnimatorRun;
			BraviRelButtonManager.OnStartUiAnimation -= AnimatorRun;
			BraviRel_Main.BraviRelButtonManager_Main.OnStartUiAnimation -= AnimatorRun;
		}

		void AnimatorRun(System.Action action)
		{
			if (m_isOne == false) { return; }
			m_isOne = false;
			StartCoroutine (RunCover(action));
		}

		IEnumerator RunCover(System.Action action)
		{
			m_animator.SetBool(m_animatorParameters, true);
			yield return m_wait;
			action ();
			m_animator.SetBool(m_animatorParameters, false);
			m_isOne = true;
		}
	}
}
