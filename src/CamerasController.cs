using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// Runs in the editor too, so Awake also sets runtime outside play mode.
/// </summary>
[ExecuteInEditMode]
public class CamerasController : MonoBehaviour
{
    public static CamerasController runtime;

    // points in the level to set up cameras
    public List<SpawnPoint> points = new List<SpawnPoint>();
    // list of cameras to be processed
    public List<Camera> cameras = new List<Camera>();
    // current point for current camera
    [HideInInspector]
    public SpawnPoint curPoint;
    
    public Camera curCamera { get { return curPoint != null ? curPoint.curCamera : null; } }
    static Action<SpawnPoint> cbh;

    // init stuff on awake
    void Awake()
    {
        // The first instance keeps runtime; later ones do not replace it.
        if (runtime == null)
        {
            runtime = this;
        }
    }

    public void Init()
    {
        if (runtime == null)
        {
            runtime = this;
        }
    }

    /// <summary>
    /// Replaces the spawn points: old ones are unparented, new ones are hidden and parented under
    /// this object.
    /// </summary>
    public void SetPoints(List<GameObject> newPoints)
    {
        // remove old ones
        curPoint = null;
        points.ForEach(p => { p.transform.parent = null; });
        points.Clear();
        // add new one
        for (int i = 0; i < newPoints.Count; i++)
        {
            points.Add(newPoints[i].GetComponent<SpawnPoint>());
            if (newPoints[i].GetComponent<Renderer>() != null)
            {
                newPoints[i].GetComponent<Renderer>().enabled = false;
            }
            newPoints[i].transform.parent = transform;
        }
        // Each new point is added a second time here, so points holds every SpawnPoint twice.
        newPoints.ForEach(a => { points.Add(a.GetComponent<SpawnPoint>()); });
    }

    // activate desired point
    public void ActivatePoint(string pointName)
    {
        // Re-activating the current point does nothing.
        if (curPoint != null && curPoint.name == pointName)
        {
            return;
        }
        // turn off previous
        if (curPoint != null)
        {
            if (curCamera != null)
            {
                curCamera.gameObject.SetActive(false);
            }
        }
        else
        {
            // set false all camers (strange thing occured with camera not turnde off when restart the level)
            for (int i = 0; i < points.Count; i++)
            {
                points[i].cam.SetActive(false);
            }
        }
        // set new cur
        curPoint = points.FirstOrDefault(a => a.name == pointName);

        if (curPoint == null)
        {
            // An unknown name falls back to the first point; with no points nothing is activated.
            curPoint = points.Count > 0 ? points[0] : null;
        }
        if (curPoint != null)
            SetCurrentPoint();
    }

    /// <summary>
    /// Requires curPoint to be set; moves the fighters to the point's origin.
    /// </summary>
    public void SetCurrentPoint()
    {
        // turn on new one
        curPoint.curCamera.gameObject.SetActive(true);
        // If there is no LevelControllerNew.runtime, we must use 
        // the fighters prefab from the MenuSceneController's runtime.
        if (LevelControllerNew.runtime == null)
        {
            // Without a level controller, the menu scene's fighters are moved instead.
            MenuSceneController.runtime.fightersPrefab.transform.parent = curPoint.transform;
            MenuSceneController.runtime.fightersPrefab.transform.localPosition = Vector3.zero;
            MenuSceneController.runtime.fightersPrefab.transform.localRotation = Quaternion.identity;
        }
        else
        {
            LevelControllerNew.runtime.fighters.transform.parent = curPoint.transform;
            LevelControllerNew.runtime.fighters.transform.localPosition = Vector3.zero;
            LevelControllerNew.runtime.fighters.transform.localRotation = Quaternion.identity;
            LevelControllerNew.runtime.fighters.transform.localScale = Vector3.one;
        }
    }
}
