/*
 * A starter-kit offer popup: the static entry point opens it only after a challenge win while the
 * offer runs. Show and Hide fire animator triggers and track visibility. Each frame, Update
 * refreshes the countdown or hides the popup once the offer ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStarterKitSpecialOffer : UISpecialOfferBase 
{
	[SerializeField] private Text m_timerLabel;
	
	[SerializeField] private Animator m_animator;
	
	private bool m_isShown;
	public override bool IsShown { get { return m_isShown;} }

	public static UISpecialOfferBase ShowOfferIfNecessesary()
	{
		if(GlobalDataKeeper.runtime.GetSelectedProfileChallengeWinsCount() < 1)
			return null;
		
		if(SingletonGameObject<SpecialOfferController>.Instance.StarterKitSpecialOffer.IsOfferEnded())
			return null;
		
		return UISpecialOfferBase.Show("StarterKitSpecialOfferPopUp");
	}
	
	public override void Show()
	{
		// Returning early on an ended offer leaves m_isShown false, so Update and Hide then do
		// nothing for this instance.
		if(SingletonGameObject<SpecialOfferController>.Instance.StarterKitSpecialOffer.IsOfferEnded())
			return;
		
		m_animator.SetTrigger("ShowPopUp");
		
		m_isShown = true;
	}
	
	public override void Hide()
	{
		// Keeps the hide trigger from firing twice.
		if(!IsShown)
			return;
		
		m_animator.SetTrigger("HidePopUp");
		
		m_isShown = false;
	}

	public void OnMoreInfoButtonClick()
	{
		UIModalMessage.Show("StarterKitSpecialOfferMessage");
	}
	
	private void Update()
	{		
		if(!IsShown)
			return;
		
		if(SingletonGameObject<SpecialOfferController>.Instance.StarterKitSpecialOffer.IsOfferEnded())
		{
			Hide();
			return;
		}
		
		m_timerLabel.text = StringUtils.GetTimeIntervalRepresentation(SingletonGameObject<SpecialOfferController>.Instance.StarterKitSpecialOffer.OfferTimeLeft); 
	}
}
