/*
 * An animation event calls ShowChallengeButton to hide the top button and show the challenge
 * button. The other fields are inspector references that nothing in this class uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class Challenge_AnimationEvent : MonoBehaviour
{
	public void ShowChallengeButton()
	{
		this.objTopButton.SetActive(false);
		this.objChallengeButton.SetActive(true);
	}

	public GameObject objRedPoint;

	public GameObject objTopButton;

	public GameObject objChallengeButton;

	public TopController m_TopController;

	public Text txTopLocal;

	public GameObject objTopTitle;

	public GameObject objChanllegeTitle;
}
