/*
 * Packs a GamePlayAI's nine correction parameter sets into one array in a fixed slot order, from
 * the rating set at index 0 to the reverse set at index 8.
 */
using UnityEngine;

public class AICorrectionInfo
{
	public CorrectingParams[] corrParams;
	
	public AICorrectionInfo ()
	{
		// Leaves all nine slots at their default values.
		corrParams=new CorrectingParams[9];
	}
	
	public AICorrectionInfo (GamePlayAI ai)
	{
		corrParams=new CorrectingParams[9];
		corrParams[0]=ai.bfRatingCorrectionParams;
		corrParams[1]=ai.profileLifeCorrectionParams;
		corrParams[2]=ai.bfHistoryCorrectionParams;
		corrParams[3]=ai.analyzeCorrectionParams;
		corrParams[4]=ai.profileBlockTimeCorrectionParams;
		corrParams[5]=ai.profileSameAttackCorrectionParams;
		corrParams[6]=ai.profileSameTypeSuccessfullAttackCorrectionParams;
		corrParams[7]=ai.enemyLifeLimitCorrectionParams;
		corrParams[8]=ai.reverseCorrectionParams;
	}
}
