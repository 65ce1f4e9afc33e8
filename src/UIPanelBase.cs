/*
 * Base for UI panels. Show and Hide toggle the GameObject, IsShown reports activeSelf, and
 * enabling or disabling raises static events so that listeners can track any panel and read its
 * serialized type.
 */
using System;
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	[SerializeField]
	private UIPanelType m_panelType;

    /// <summary>
    /// These are static, so one subscription hears every panel, and the sender is passed as the
    /// argument.
    /// </summary>
    public static Action<UIPanelBase> EventEnabled;
    public static Action<UIPanelBase> EventDisabled;

	public UIPanelType Type
    {
        get
        {
            return m_panelType;
        }
    }

	public virtual bool IsShown
	{
		get
		{
			return gameObject.activeSelf;
		}
	}

	public virtual void Show()
    {
        gameObject.SetActive(true);
    }

	public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    protected virtual void OnEnable()
    {
        EventEnabled.SafeInvoke(this);
    }

    protected virtual void OnDisable()
    {
        EventDisabled.SafeInvoke(this);
    }
}
