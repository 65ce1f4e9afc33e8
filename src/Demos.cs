/*
 * Draws two side-by-side buttons in the bottom-right corner of the screen, and pressing one loads
 * the scene at build index 0 or 1.
 */
using UnityEngine;

public class Demos : MonoBehaviour {

	void OnGUI()
    {
        // The area is offset from the screen edges by its own 400x50 size, so it sits flush
        // against the bottom-right corner.
        GUILayout.BeginArea(new Rect(Screen.width - 400, Screen.height - 50, 400, 50));
        GUILayout.BeginHorizontal();

        if (GUILayout.Button("TrainingDemo"))
        {
            Application.LoadLevel(0);
        }

        if (GUILayout.Button("GameDemo"))
        {
            Application.LoadLevel(1);
        }

        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }
}
