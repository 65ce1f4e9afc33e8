/*
 * Colours a tournament step marker green, yellow or grey by comparing its zero-based index with
 * the current step.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentStepView : MonoBehaviour
{
	[SerializeField]
	private Text stepNumber;

	[SerializeField]
	private Image stepBack;

	[SerializeField]
	private Button stepReadyButton;

	public virtual void UpdateView(int step, int currentCompleteStep)
	{
		stepNumber.text = (step + 1).ToString();
		// With currentCompleteStep 3, step 2 turns green, step 3 yellow with its button enabled,
		// and step 4 grey.
		if (currentCompleteStep > step)
		{
			stepReadyButton.enabled = false;
			stepBack.color = Color.green;
		}
		else if (currentCompleteStep < step)
		{
			stepReadyButton.enabled = false;
			stepBack.color = Color.gray;
		}
		else
		{
			stepReadyButton.enabled = true;
			stepBack.color = Color.yellow;
		}
	}
}
