/*
 * Runs a pre-fight countdown, then starts gameplay and switches the gameplay panel toggle on when
 * the timer runs out.
 */
using UnityEngine;

public class BeforeFightPanel_PvP : MonoBehaviour
{
	public UILabel countDown;
	private float timeLeft;
	public void StartCountDown(float time = 3f)
	{
		timeLeft = time;
		// One is added before rounding, so with time 3 the label first shows 4.
		countDown.text = Mathf.RoundToInt(timeLeft + 1f).ToString();
	}
	
	void Update()
	{
		if (timeLeft > 0f)
		{
			timeLeft -= Time.deltaTime;
			countDown.text = Mathf.RoundToInt(timeLeft + 1f).ToString ();
			if (timeLeft <= 0f) {
				countDown.text = "0";
				FightTestEditor.runtime.StartGP();
				GameplayController.runtime.gpInterface.if_panelToggle.value = true;
			}
		}
	}
}
