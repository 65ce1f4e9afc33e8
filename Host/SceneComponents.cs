using UnityEngine;

namespace Host
{
    /// <summary>
    /// An animator controller as a scene's asset holds it, for a window that is shown and hidden by
    /// its Show and Hide triggers (or others named): the Show state brings the content in, the Hide
    /// state takes it out.
    /// </summary>
    public class AnimatorStates : MonoBehaviour
    {
        Animator m_animator;
        GameObject m_content;
        string m_show, m_hide;

        public void Init(Animator animator, GameObject content, string show = "Show", string hide = "Hide")
        {
            m_animator = animator;
            m_content = content;
            m_show = show;
            m_hide = hide;
        }

        void LateUpdate()
        {
            if (m_animator.GetBool(m_show))
            {
                m_animator.SetBool(m_show, false);
                m_content.SetActive(true);
            }
            if (m_animator.GetBool(m_hide))
            {
                m_animator.SetBool(m_hide, false);
                m_content.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The objects a toggle shows while it is on (NGUI's UIToggledObjects with the toggle's active
    /// state): they follow each change of the toggle, also a change that NGUI does not announce
    /// (a toggle set from another toggle's onChange), by the next frame's end.
    /// </summary>
    public class ToggledObjects : MonoBehaviour
    {
        UIToggle m_toggle;
        GameObject[] m_objects;
        bool m_shown;

        public void Init(UIToggle toggle, GameObject[] objects)
        {
            m_toggle = toggle;
            m_objects = objects;
            m_shown = toggle.value;
            EventDelegate.Add(toggle.onChange, Apply);
        }

        void Apply()
        {
            m_shown = m_toggle.value;
            foreach (GameObject go in m_objects) if (go != null) go.SetActive(m_shown);
        }

        void LateUpdate()
        {
            if (m_toggle.value != m_shown) Apply();
        }
    }
}
