/*
 * Draws custom inspector GUI for an object, told whether it's a prefab.
 */
using UnityEngine;

public interface KGFICustomInspectorGUI
{
  void                DrawInspectorGUI(System.Object theObject, bool theIsPrefab);
}
