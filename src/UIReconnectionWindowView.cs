/*
 * Shows the seconds left to reconnect. In bot duels it polls the bot battle state every frame;
 * otherwise it reacts to session updates relayed through the model's callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIReconnectionWindowView : IWUIWindowView
{
	[SerializeField]
	private Text m_timerLabel;

	public override void OnModelCreated(IWWindowModel model)
	{
		base.OnModelCreated(model);

		UIReconnectionWindowModel windowModel = model as UIReconnectionWindowModel;
		windowModel.OnNetworkSessionStateUpdated += OnNetworkSessionStateUpdatedHandler;
	}

	private void Update()
	{
		if (GameplayController.runtime.CurrentGameMode == GameplayController.GameMode.BotDuel)
		{
			UIReconnectionWindowModel model = Model as UIReconnectionWindowModel;
			BotBattleProcessState botState = model.ActiveNetworkSession.CurrentState as BotBattleProcessState;
			// The time is truncated, so 4.9 seconds shows 4; once 0.0001 seconds or less remain,
			// the bot fight is lost by timeout.
			m_timerLabel.text = ((int)botState.RemainingReconnectionTime).ToString();
			if (botState.RemainingReconnectionTime <= 0.0001f)
			{
				botState.LooseFightByTimeout();
			}
		}
	}

	private void OnNetworkSessionStateUpdatedHandler(INetworkSessionState state)
	{
		UIReconnectionWindowModel model = Model as UIReconnectionWindowModel;
		if (model.ActiveNetworkSession == null)
		{
			return;
		}
		// Only session type 8 updates the label, reading the state as a ReconnectionState; every
		// other type is ignored.
		switch (model.ActiveNetworkSession.CurrentState.SessionType)
		{
		case 8:
		{
			ReconnectionState reconnectState = model.ActiveNetworkSession.CurrentState as ReconnectionState;
			m_timerLabel.text = ((int)reconnectState.RemainingReconnectionTime).ToString();
			break;
		}
		}
	}
}
