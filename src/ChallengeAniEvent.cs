/*
 * Passes an animation event on to ChallengeResult to show its close button.
 */
using UnityEngine;

public class ChallengeAniEvent : MonoBehaviour
{
	public void ShowCloseBtn()
	{
		this.m_ChallengeResult.ShowCloseBtn();
	}

	public ChallengeResult m_ChallengeResult;
}
