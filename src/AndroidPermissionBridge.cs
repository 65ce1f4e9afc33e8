/*
 * Calls static permission methods on a Java class, naming each permission as "android.permission."
 * plus an AndroidPermission member name. A request keeps one pair of callbacks; the granted or
 * denied handler runs the matching one, then clears both.
 */
using System;
using UnityEngine;

public class AndroidPermissionBridge : SingletonGameObject<AndroidPermissionBridge> {
	/// <summary>
	/// Init loads this class, and every call below goes through it, so Init must run first.
	/// </summary>
	private const string PackageClassName = "com.elvera.knightsfight.PermissionManager";

	/// <summary>
	/// ToString builds the permission string, so each member must match an Android constant's
	/// suffix exactly, e.g. CAMERA becomes android.permission.CAMERA.
	/// </summary>
	public enum AndroidPermission
	{
		ACCESS_COARSE_LOCATION,
		ACCESS_FINE_LOCATION,
		ADD_VOICEMAIL,
		BODY_SENSORS,
		CALL_PHONE,
		CAMERA,
		GET_ACCOUNTS,
		PROCESS_OUTGOING_CALLS,
		READ_CALENDAR,
		READ_CALL_LOG,
		READ_CONTACTS,
		READ_EXTERNAL_STORAGE,
		READ_PHONE_STATE,
		READ_SMS,
		RECEIVE_MMS,
		RECEIVE_SMS,
		RECEIVE_WAP_PUSH,
		RECORD_AUDIO,
		SEND_SMS,
		USE_SIP,
		WRITE_CALENDAR,
		WRITE_CALL_LOG,
		WRITE_CONTACTS,
		WRITE_EXTERNAL_STORAGE
	}

	private AndroidJavaClass m_permissionManager;

	private Action m_onPermittedCallback;
	private Action m_onNotPermittedCallback;

    protected override void Init()
    {
        base.Init();
        
		m_permissionManager = new AndroidJavaClass(PackageClassName);
    }

    public bool IsPermitted(AndroidPermission permission)
    {
		return m_permissionManager.CallStatic<bool>("hasPermission", GetPermissionString(permission));
    }

	public void RequestPremission(AndroidPermission permission, Action onPermitted = null, Action onNotPermitted = null)
	{
		// A new request overwrites callbacks from any earlier request still waiting for an answer.
		m_onPermittedCallback = onPermitted;
		m_onNotPermittedCallback = onNotPermitted;

		m_permissionManager.CallStatic("requestPermission", GetPermissionString(permission));
	}

	public bool ShouldShowRequestPermissionRationale(AndroidPermission permission)
	{
		return m_permissionManager.CallStatic<bool>("shouldShowRequestPermissionRationale", GetPermissionString(permission));
	}

	public void ShowAppPermissionSettings()
	{
		m_permissionManager.CallStatic("showAppPermissionSettings");
	}

	private string GetPermissionString(AndroidPermission permission)
	{
		return "android.permission." + permission.ToString();
	}

	#region Callbacks

	private void OnPermissionGranted()
	{
		m_onPermittedCallback.SafeInvoke();
		// Clearing afterwards keeps a later result from re-running these callbacks.
		ResetCallbacks();
	}

	private void OnPermissionDenied()
	{
		m_onNotPermittedCallback.SafeInvoke();
		ResetCallbacks();
	}

	private void ResetCallbacks()
	{
		m_onNotPermittedCallback = null;
		m_onPermittedCallback = null;
	}

	#endregion
}
