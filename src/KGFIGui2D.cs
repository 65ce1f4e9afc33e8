/*
 * 2D GUI drawn by RenderGUI, with GetLayer giving its integer layer.
 */
using UnityEngine;

public interface KGFIGui2D
{
  void                RenderGUI();
  int                 GetLayer();
}
