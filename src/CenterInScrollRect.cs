using System;
using UnityEngine;

/// <summary>
/// Keeps a horizontal scroll list centred on one element: while nothing holds the list, the
/// content glides until its nearest element sits at the centre of the view. EventElementSelected
/// gives the index of the element that has become the nearest one as the list scrolls by.
/// </summary>
public class CenterInScrollRect : MonoBehaviour
{
    [SerializeField]
    private Transform m_content;
    [SerializeField]
    private float m_centeringSpeed = 10f;

    private int m_selectedIndex = -1;

    public event Action<int> EventElementSelected;

    private void OnEnable()
    {
        // The element in the centre when the list opens is taken as it is, without an event.
        m_selectedIndex = GetNearestIndex();
    }

    private void Update()
    {
        int nearestIndex = GetNearestIndex();
        if (nearestIndex < 0)
            return;

        if (nearestIndex != m_selectedIndex)
        {
            m_selectedIndex = nearestIndex;
            EventElementSelected.SafeInvoke(nearestIndex);
        }

        // A held touch or mouse button is a drag in progress; the list is centred once released.
        if (Input.GetMouseButton(0) || Input.touchCount > 0)
            return;

        Vector3 target = m_content.localPosition;
        target.x = -m_content.GetChild(nearestIndex).localPosition.x;
        m_content.localPosition = Vector3.Lerp(m_content.localPosition, target, Time.deltaTime * m_centeringSpeed);
    }

    /// <summary>
    /// The index of the child nearest to the centre of the view (x = 0), or -1 with no children.
    /// </summary>
    private int GetNearestIndex()
    {
        int nearestIndex = -1;
        float nearestDistance = float.MaxValue;
        for (int i = 0; i < m_content.childCount; i++)
        {
            float distance = Mathf.Abs(m_content.localPosition.x + m_content.GetChild(i).localPosition.x);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearestIndex = i;
            }
        }
        return nearestIndex;
    }
}
