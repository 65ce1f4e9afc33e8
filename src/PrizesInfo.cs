/*
 * Collects the current fight's prize lists from the running GameplayController into one list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrizesInfo
{
	public List<Prize> prizes=new List<Prize>();
	
	public PrizesInfo ()
	{
	}
	
	/// <summary>
	/// Replaces the contents with first-win, then second-win, then loose prizes, in that order.
	/// GameplayController.runtime must be set before the call.
	/// </summary>
	public void GetPrizesFromFT()
	{
		prizes.Clear();
		prizes.AddRange(GameplayController.runtime.firstWinPrizes);
		prizes.AddRange(GameplayController.runtime.secondWinPrizes);
		prizes.AddRange(GameplayController.runtime.loosePrizes);
	}
}
