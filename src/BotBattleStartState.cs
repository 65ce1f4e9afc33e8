/*
 * Runs the short countdown between a ready bot battle and the battle process. BeginState resets
 * the fighters' positions and, after 0.5 to 1.5 seconds, starts a per-frame coroutine on a
 * temporary GameObject, which EndState destroys. When the countdown reaches TargetCountdownTime,
 * the session moves to the battle process state.
 */
using System.Collections;
using UnityEngine;

public class BotBattleStartState : INetworkSessionState, IBattleStartState
{
	#region Public properties

	public System.Action<INetworkSessionState> OnSessionUpdate { get; set; }
	public int SessionType { get { return (int)NetworkSession.SessionType.BotBattleStart; } }

	public bool IsCountdown { get; set; }
	public float CurrentCountdownTime { get; set; }
	public float TargetCountdownTime { get { return timeToStart; } set { timeToStart = value; } }

	#endregion

	#region Private members
	private NetworkSession networkSession;
	private MonoBehaviour coroutineHandler;
	private float timeToStart = 3f;
	#endregion

	#region INetworkSession implementation

	public void BeginState(NetworkSession networkSession)
	{
		this.networkSession = networkSession;

		coroutineHandler = new GameObject("network.state.handler").AddComponent<EmptyComponent>();
		IsCountdown = false;
		GameplayController.runtime.fighters.SetDefaultPositions();
		CoroutineRunner.Instance.ExecuteAfterDelay(() =>
		{
			PreapareBattleProcess();
			OnSessionUpdate.SafeInvoke(this);
		}, Random.Range(0.5f, 1.5f));
	}

	public void EndState()
	{
		Object.Destroy(coroutineHandler.gameObject);
	}

	public string GetDescription()
	{
		return "BotBattleStartState";
	}

	#endregion

	#region Battle start staff

	private void PreapareBattleProcess()
	{
		coroutineHandler.StartCoroutine(ToBattleProcessCoroutine());
	}

	/// <summary>
	/// CurrentCountdownTime counts up from 0 in frame steps rather than down, listeners are
	/// notified every frame, and the default target is 3 seconds.
	/// </summary>
	IEnumerator ToBattleProcessCoroutine()
	{
		float time = 0f;
		while (time < timeToStart)
		{
			IsCountdown = true;
			time += Time.deltaTime;
			CurrentCountdownTime = time;
			OnSessionUpdate.SafeInvoke(this);
			yield return time;
		}

		ToBattleProcess();
		IsCountdown = false;
	}

	private void ToBattleProcess()
	{
		networkSession.ToBattleProcessState();
	}

	#endregion
}
