/*
 * Animates one pooled diamond icon. It pops in at the start point and flies along a curve to the
 * target. One frame later it credits the reward if flagged, refreshes both diamond displays and
 * returns itself to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GetDiamondAnimation : MonoBehaviour
{
    private float animationTime = 0.8f;
    public GameObject diamondImage;

    public void Init(Vector3 createPos, Vector3 targetPos, int rewardNum, bool add, DiamondType type)
    {
        diamondImage.transform.position = createPos;
        diamondImage.transform.localScale = Vector3.zero;
        Sequence sequence = DOTween.Sequence();
        // The pop-in overshoots to 1.2 and settles at 0.9, taking 0.19 s before the flight starts.
        Tween t1 = diamondImage.transform.DOScale(1.2f,0.12f);
        Tween t2 = diamondImage.transform.DOScale(0.9f,0.07f);

        Vector3[] path = new Vector3[3];
        path[0] = createPos;

        // The bend point lies 2/5 of the way in x and 3/5 in y, so a flight from (0,0) to (10,10)
        // bends at (4,6) and the path arcs.
        float xPath = diamondImage.transform.position.x + (targetPos.x - diamondImage.transform.position.x) / 5f * 2f;
        float yPath = diamondImage.transform.position.y + (targetPos.y - diamondImage.transform.position.y) / 5f * 3f;
        path[1] = new Vector3(xPath, yPath, diamondImage.transform.position.z);

        path[2] = targetPos;
        Tween t3 = diamondImage.transform.DOPath(path, animationTime, PathType.CatmullRom,PathMode.Full3D,10,null);
        sequence.Append(t1);
        sequence.Append(t2);
        sequence.Append(t3);
        sequence.SetEase(Ease.Linear);

        sequence.OnComplete(() =>
        {
            StartCoroutine(StartRecycle(rewardNum, add, type));
        });
    }

    IEnumerator StartRecycle(int rewardNum,bool add, DiamondType type) {
        // Waits one frame before crediting and recycling.
        yield return null;
        if (add)
        {
            DiamondControl.Instance.UpdateDiamondNum(rewardNum, type);
        }
        MainModelControl.Instance.DynamicUpdateDiamondNum();
        GameModelControl.Instance.diamondModelMgr.UpdateDiamondNum();

        CCObjectPool.Instance.RecycleObj(gameObject);
    }
}
