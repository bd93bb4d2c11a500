/*
 * Animates one pooled tip. Show resets its alpha and scale, then grows it from 0 to 1 while moving
 * it from y 100 to 275 over 0.25 s. Wait holds it for waitTime and fades it, and StartRecycle
 * returns it to CCObjectPool a frame later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipsPrefab : MonoBehaviour
{
    public Text mText;

    private float tweenTime = 0.25f;
    private float waitTime = 0.5f;

    public void Show(string str,  float time)
    {
        transform.localPosition = new Vector3(0, 100, 0);
        mText.text = str;
        // Only positive times replace waitTime, and the new value stays on this pooled instance
        // for later tips.
        if (time > 0)
        {
            waitTime = time;
        }
        // Alpha is restored because the previous use faded this object before it was recycled.
        transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        mText.color = new Color(mText.color.r, mText.color.g, mText.color.b, 1);
        transform.localScale = Vector3.zero;

        transform.DOScale(1, tweenTime);
        Tweener pTweener = transform.DOLocalMove(new Vector3(0, 275, 0), tweenTime);
        pTweener.SetEase(Ease.Linear);
        pTweener.OnComplete(() =>
        {
            StartCoroutine(Wait());
        });
    }

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(waitTime);
        Tweener pTweener = transform.GetComponent<Image>().DOFade(0.1f, tweenTime);
        mText.DOFade(0.2f, tweenTime);
        pTweener.OnComplete(() =>
        {
            StartCoroutine(StartRecycle());
        });
    }

    private IEnumerator StartRecycle()
    {
        yield return null;
        CCObjectPool.Instance.RecycleObj(gameObject);
    }
}
