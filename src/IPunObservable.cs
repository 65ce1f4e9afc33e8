using UnityEngine;

using ExitGames.Client.Photon;


/// <summary>
/// Photon uses OnPhotonSerializeView to send the state of an observed object.
/// Implement this method in any MonoBehaviour that you want to observe by PhotonView.observed.
/// </summary>
public interface IPunObservable
{
	/// <summary>
	/// Called by PUN several times per second, so that your script can write and read synchronization data for the PhotonView.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
