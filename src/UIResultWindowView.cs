/*
 * Shows a win or loss message from the model's IsWinner flag whenever the view updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIResultWindowView : IWUIWindowView
{
	[SerializeField]
	private Text resultInfoLabel;

	public override void UpdateView(IWWindowModel model)
	{
		base.UpdateView(model);
		UIResultWindowModel resultWindowModel = model as UIResultWindowModel;
		resultInfoLabel.text = (resultWindowModel.IsWinner ? "You win!" : "You lose...");
	}
}
