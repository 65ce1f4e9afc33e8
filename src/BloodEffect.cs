/*
 * Spawns blood and hit-effect prefabs on a character and tracks a sword bone's recent positions.
 * One instance marked as bloodMaster fills a shared static list of anchor positions in Awake. The
 * parameterless CreateBlood then picks a random anchor, with a limit on how often the same one
 * repeats in a row. It keeps each spawned object in a list, which every entry point prunes. The
 * overloads that take a parent spawn short-lived effects that are destroyed after two seconds and
 * are not tracked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BloodEffect : MonoBehaviour
{
    public List<Transform> bloodPrefabs;
    public List<Transform> blockBloodPrefabs;
    public bool bloodMaster = false;
    private List<Transform> bloodObjects = new List<Transform>();
    public List<Transform> baseBloodPosition = new List<Transform>();
    public BodyColliders bodyColliders;
    /// <summary>
    /// Static, so all instances share one set of anchors, filled only by a bloodMaster's Awake. It
    /// must hold at least one entry before CreateBlood() runs: with none, Random.Range(0, 0)
    /// returns 0 and bloodPos[0] throws.
    /// </summary>
    public static List<Vector3> bloodPos = new List<Vector3>();
    /// <summary>
    /// Index of the last anchor used, and posCount is how many times in a row it has been picked.
    /// </summary>
    int posNum;
    int posCount;
    public int sameMax = 2;
    public Transform swordHitBone;
    /// <summary>
    /// Index 0 holds the sword bone position from the latest Update and index 1 the one from the
    /// frame before.
    /// </summary>
    public Vector3[] LastTwoPositions = new Vector3[2];
    private void Awake()
    {
        if (bloodMaster)
        {
            // The static list outlives scene loads, so it is emptied first to keep positions from
            // an earlier master from piling up.
            bloodPos.Clear();
            for (int i = 0; i < baseBloodPosition.Count; i++)
            {
                if (baseBloodPosition[i] != null)
                {
                    // Local positions are stored and later applied as local positions under
                    // whichever BloodEffect spawns the blood.
                    bloodPos.Add(baseBloodPosition[i].localPosition);

                }
            }
        }
    }
    public void PauseBlood(bool pause)
    {
        // Removes tracked blood objects with fewer than two children, the same pruning
        // CreateBlood() does first.
        for (int i = 0; i < bloodObjects.Count; i++)
        {
            if (bloodObjects[i].childCount < 2)
            {
                Destroy(bloodObjects[i].gameObject);
                bloodObjects.RemoveAt(i);
                // Steps back because RemoveAt shifts the next element into slot i.
                i--;
            }
            else
            {
                for (int j = 0; j < bloodObjects[i].childCount; j++)
                {
                }
            }
        }
    }
    public void SetSpeed(float speed)
    {
        for (int i = 0; i < bloodObjects.Count; i++)
        {
            if (bloodObjects[i].childCount < 2)
            {
                Destroy(bloodObjects[i].gameObject);
                bloodObjects.RemoveAt(i);
                i--;
            }
            else
            {
                for (int j = 0; j < bloodObjects[i].childCount; j++)
                {
                }
            }
        }
    }

    public void CreateBlood()
    {
        for (int i = 0; i < bloodObjects.Count; i++)
        {
            if (bloodObjects[i].childCount < 2)
            {
                Destroy(bloodObjects[i].gameObject);
                bloodObjects.RemoveAt(i);
                i--;
            }
        }
        // The integer Random.Range excludes its upper bound, so any prefab index from 0 to Count -
        // 1 can be picked.
        Transform bld = Instantiate(bloodPrefabs[UnityEngine.Random.Range(0, bloodPrefabs.Count)]);
        bld.parent = transform;
        int pck = UnityEngine.Random.Range(0, bloodPos.Count);
        // Stops one anchor from being used more than sameMax times in a row. With sameMax 2 and
        // three anchors, picking 1 after 1 makes posCount 2, so the choice moves to 2 and posCount
        // resets to 1; from the last index it wraps to 0.
        if (posNum == pck)
        {
            posCount++;
            if (posCount == sameMax)
            {
                if (posNum == bloodPos.Count - 1)
                {
                    posNum = 0;
                }
                else
                {
                    posNum++;
                }
                pck = posNum;
                posCount = 1;
            }
        }
        else
        {
            posNum = pck;
            posCount = 1;
        }
        bld.localPosition = bloodPos[pck];
        bld.localScale = Vector3.one;
        // Gives the spawned blood and its children the same layer as this character.
        KGFUtility.SetLayerRecursively(bld.gameObject, gameObject.layer);
        bloodObjects.Add(bld);
    }
    private void Update()
    {
        if (swordHitBone == null)
        {
            return;
        }
        // The old current value must be copied into slot 1 before slot 0 is overwritten, or both
        // slots would hold the new position.
        LastTwoPositions[1] = new Vector3(LastTwoPositions[0].x, LastTwoPositions[0].y, LastTwoPositions[0].z);
        LastTwoPositions[0] = swordHitBone.position;
    }
    public void InitSwordBoneCash(Transform t)
    {
        swordHitBone = t;
    }
    /// <summary>
    /// Places the blood at a world position under the given parent at double scale with
    /// world-identity rotation, then destroys it after two seconds.
    /// </summary>
    public void CreateBlood(Vector3 pos, Transform parent, Vector3 forward)
    {
        Transform bld = Instantiate(bloodPrefabs[UnityEngine.Random.Range(0, bloodPrefabs.Count)]);
        bld.parent = parent;
        bld.position = pos;
        bld.localScale = Vector3.one * 2;
        bld.transform.rotation = Quaternion.identity;
        KGFUtility.SetLayerRecursively(bld.gameObject, gameObject.layer);
        Destroy(bld.gameObject, 2.0f);
    }
    public void CreateBlockBlood(Vector3 pos, Transform parent, Vector3 forward)
    {
        Transform bld = Instantiate(blockBloodPrefabs[UnityEngine.Random.Range(0, blockBloodPrefabs.Count)]);
        bld.parent = parent;
        // Placed at the parent's origin, with a local scale of 10.
        bld.localPosition = Vector3.zero;
        bld.localScale = Vector3.one * 10;
        // LookRotation of a zero or near-zero vector is degenerate, so short vectors fall back to
        // identity. For example, (0.2, 0.2, 0) has a squared length of 0.08 and gets identity.
        bld.transform.rotation = forward.sqrMagnitude < 0.1f ? Quaternion.identity : UnityEngine.Quaternion.LookRotation(forward);
        KGFUtility.SetLayerRecursively(bld.gameObject, gameObject.layer);
        Destroy(bld.gameObject, 2.0f);
    }
    public void CreateHitEffect(Vector3 pos, Transform parent, Vector3 forward, string hitEffectName)
    {
        GameObject fx = EffectsController.runtime.HitEffectByName(hitEffectName);
        // An unknown effect name spawns nothing.
        if (fx == null)
        {
            return;
        }
        GameObject bld = Instantiate(fx);
        bld.transform.parent = parent;
        bld.transform.localPosition = Vector3.zero;
        bld.transform.localScale = Vector3.one;
        bld.transform.rotation = forward.sqrMagnitude < 0.1f ? Quaternion.identity : UnityEngine.Quaternion.LookRotation(forward);
        KGFUtility.SetLayerRecursively(bld, gameObject.layer);
        Destroy(bld, 2.0f);
    }
}
