using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetAnimationMgr : MonoBehaviour
{

    public GameObject getDiamondAnimationPrefab;

    public void Show(Vector3 createPos, Vector3 targetPos, int rewardNum,int showNum,float showInterval, DiamondType type) {
        switch (type)
        {
            case DiamondType.gameWin:
                // The sound plays once per batch; gameGift and other types play none.
                SoundControl.Instance.Play(SoundName.getCoin, false);
                break;
            case DiamondType.gameFail:
                SoundControl.Instance.Play(SoundName.getCoinlose, false);
                break;
            default:
                break;
        }

        StartCoroutine(Play(createPos, targetPos, rewardNum, showNum, showInterval, type));
    }

    /// <summary>
    /// Spawns showNum icons, showInterval seconds apart; only the first icon carries the add flag,
    /// so the total is credited once rather than once per icon.
    /// </summary>
    IEnumerator Play(Vector3 createPos, Vector3 targetPos, int rewardNum, int showNum, float showInterval, DiamondType type) {

        for (int i=0;i< showNum;i++)
        {
            yield return new WaitForSeconds(showInterval);
            GetDiamondAnimation temp = CCObjectPool.Instance.GetObj(getDiamondAnimationPrefab, transform).GetComponent<GetDiamondAnimation>();
            temp.Init(createPos, targetPos, rewardNum, i == 0, type);
        }



    }

    
}
