/*
 * Counts full turns about the world Y axis by catching the yaw wrapping from above 300 to below
 * 100 between frames, and draws the count on screen. A turn from 350 to 10 counts; turning the
 * other way never does.
 */
using UnityEngine;

public class CirclesCounter : MonoBehaviour
{
    public float prevYRot;
    public int count = 0;
    void Update()
    {
        if (prevYRot > 300)
        {
            if (transform.rotation.eulerAngles.y < 100)
            {
                count++;
            }
        }
        prevYRot = transform.rotation.eulerAngles.y;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(100, 100, 100, 100), count.ToString());
    }
}
