/*
 * Draws debug labels in Unity's immediate-mode GUI on each OnGUI pass. It shows whether this
 * client is the master client and the Photon round-trip time and variance. In a PvP bot session,
 * it also shows the enemy bot's name.
 */
using UnityEngine;

/// <summary>
/// Shows some network info at a fixed position on the left of the screen.
/// </summary>
public class NetworkInfoDisplay : MonoBehaviour
{
	private void OnGUI ()
	{
        // Nothing is drawn until the network service has a manager.
        if (IWService<NetworkService, INetworkManager>.Instance.Manager != null)
		{
			GUI.Label(new Rect(20, 500, 300, 100), "Masterclient = " + IWService<NetworkService, INetworkManager>.Instance.Manager.IsMasterClient.ToString());
            // Each link of the chain is null-checked in order before the enemy fighter's
            // CharacterLoader is read.
            if (GameplayController.runtime.isPvP && IWService<NetworkService, INetworkManager>.Instance.Manager.CurrentSession != null && IWService<NetworkService, INetworkManager>.Instance.Manager.CurrentSession.IsBotSession && PvPPanel.runtime.pve_fighters.enemyFighter != null)
            {
                CharacterLoader characterLoader = PvPPanel.runtime.pve_fighters.enemyFighter.GetComponent<CharacterLoader>();
                if (characterLoader != null && characterLoader.enemy != null)
                {
                	GUI.Label(new Rect(20, 530, 300, 100), "Bot name = " + characterLoader.enemy.enemyName);
                }
            }

			if ((PhotonNetwork.networkingPeer != null))
			{
				// The ping label sits at y 515, between the master-client line at 500 and the bot
				// name at 530.
				GUI.Label(new Rect(20, 515, 300, 100), "Ping = " + PhotonNetwork.networkingPeer.RoundTripTime + ", Variance = " + PhotonNetwork.networkingPeer.RoundTripTimeVariance);
			}
		}
	}
}
