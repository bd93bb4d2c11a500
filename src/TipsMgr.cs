/*
 * Shows a pooled tip under this transform; a waitTime of -1 keeps the tip's own wait time.
 */
using UnityEngine;

public class TipsMgr : MonoBehaviour
{
    public GameObject tipsPrefab;

    public void ShowTips(string str, int waitTime=-1)
    {
        TipsPrefab pTipsPrefab = CCObjectPool.Instance.GetObj(tipsPrefab, transform).GetComponent<TipsPrefab>();
        pTipsPrefab.Show(str,waitTime);
    }
}
