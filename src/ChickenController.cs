using System;
using UnityEngine;

namespace Server
{
    /// <summary>
    /// The chicken running about the scene. A tap (NGUI's OnClick) kills it; EventChickenKilled
    /// tells the daily task.
    /// </summary>
    public class ChickenController : MonoBehaviour
    {
        public static event Action EventChickenKilled;

        void OnClick()
        {
            if (EventChickenKilled != null)
            {
                EventChickenKilled();
            }
            gameObject.SetActive(false);
        }
    }
}
