/*
 * Supplies the UserProfile; passed to IUserSessionManager.Init.
 */
using UnityEngine;

public interface IUserProfileFactory
{
	UserProfile GetProfile ();
}
