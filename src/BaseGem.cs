/*
 * A gem that finds its touching neighbours, recolours whole same-coloured groups in waves and
 * plays a vanishing animation that also spreads from neighbour to neighbour. During the first
 * second after Init, trigger contacts with other "BaseGem" objects fill otherGemList, which is the
 * link every spreading step follows. AddList first marks a connected group with a pending colour
 * in newColorIndex, where 0 means nothing is pending. ChangeOtherChangeBaseGem then applies the
 * pending colour and, after GemMgr's wait time, passes the call on to the neighbours. Each
 * recolour raises GemMgr's change counter once and lowers it once, either when its tween completes
 * or when it is killed.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 基础宝石
/// </summary>
public class BaseGem : MonoBehaviour
{
    /// <summary>
    /// 宝石颜色
    /// </summary>
    public GemColor gemColor;
    /// <summary>
    /// 宝石自身的MeshRender组件
    /// </summary>
    public MeshRenderer mMeshRenderer;

    /// <summary>
    /// 缩放的物体
    /// </summary>
    public Transform childrenScaleObj;

    //缩放变量
    private float scaleValue = 1.75f;
    private float scaleTime = 0.25f;

    //动画组件
    private Sequence mSequece;

    //是否是触发器
    private bool isTrigger = true;

    //是否初始化颜色
    public bool isInitColor = false;

    //是否是只有一种颜色的判定
    public bool judgeOneColor = false;

    private bool isOver = false;

    //和自身颜色一样的宝石列表
    public List<BaseGem> otherGemList = new List<BaseGem>();

    /// <summary>
    /// 新的颜色索引
    /// </summary>
    public int newColorIndex = 0;

    /// <summary>
    /// Readies the gem for a round: it clears the pending colour, the colour flag and the end flag,
    /// and shows the scaled child again. Neighbour collection only starts on the first call,
    /// because isTrigger is never set back to true once StopTrigger has cleared it.
    /// </summary>
    public void Init()
    {
        if (isTrigger)
        {
            StartCoroutine(StopTrigger());
        }
        if (childrenScaleObj == null)
        {
            // GetComponentInChildren also searches this object itself, so the renderer on the root
            // can be picked when no child has one.
            childrenScaleObj = GetComponentInChildren<MeshRenderer>().transform;
        }
        childrenScaleObj.gameObject.SetActive(true);
        newColorIndex = 0;
        isInitColor = false;
        judgeOneColor = false;
        isOver = false;
    }

    /// <summary>
    /// 设置初始化颜色
    /// </summary>
    public void SetInitBaseGemColor()
    {
        // The guard keeps the colour chosen by GemMgr until the next Init clears isInitColor.
        if (isInitColor)
        {
            return;
        }
        isInitColor = true;
        gemColor = GemMgr.Instance.GetInitBaseGemColor();
        mMeshRenderer.material = (Material)CCResources.Instance.LoadResource(ResourcesMgr.Instance.gemColorsPath + gemColor.ToString());
    }

    /// <summary>
    /// 直接设置base宝石颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetBaseGemColor(GemColor color)
    {
        gemColor = color;
        mMeshRenderer.material = (Material)CCResources.Instance.LoadResource(ResourcesMgr.Instance.gemColorsPath + gemColor.ToString());
    }

    /// <summary>
    /// 加入列表判断
    /// </summary>
    /// <param name="oldColor"></param>
    /// <param name="newColor"></param>
    public void AddList(GemColor oldColor, GemColor newColor)
    {
        // Acts as a flood fill over same-coloured neighbours. The first check stops loops between
        // gems that list each other. For example, red A touches red B and blue C, and AddList(red,
        // green) runs on A: A and B get green's index, B's call back into A stops because A is
        // already marked, and C is skipped because it is not red.
        if (newColorIndex != (int)newColor)
        {
            if (gemColor == oldColor)
            {
                newColorIndex = (int)newColor;
                for (int i = 0; i < otherGemList.Count; i++)
                {
                    otherGemList[i].AddList(oldColor, newColor);
                }
            }
        }
    }

    /// <summary>
    /// 改变其他被改变的宝石颜色
    /// </summary>
    public void ChangeOtherChangeBaseGem()
    {
        // Returns when nothing is pending (0) or the colour is already applied, so a wave ends
        // when it reaches gems it has already recoloured.
        if (newColorIndex == (int)gemColor || newColorIndex == 0)
        {
            return;
        }
        ChangeBaseGemColor((GemColor)newColorIndex);
        StartCoroutine(StartChangeOtherChangeBaseGem());
    }

    /// <summary>
    /// 改变base宝石颜色
    /// </summary>
    /// <param name="newColor"></param>
    public void ChangeBaseGemColor(GemColor newColor)
    {
        //停止计算
        if (mSequece != null && mSequece.IsPlaying())
        {
            // With Kill(false) the OnComplete callback does not run, so the counter is lowered
            // here to keep each rise matched by exactly one fall.
            mSequece.Kill(false);
            GemMgr.Instance.UpdateChangeBaseGemNum(false);
        }
        gemColor = newColor;
        childrenScaleObj.localScale = Vector3.one;
        // Drops the alpha to 150/255 while the gem pops; reloading the material for the new colour
        // when the tween completes puts the full material back.
        mMeshRenderer.material.color = new Color(mMeshRenderer.material.color.r, mMeshRenderer.material.color.g, mMeshRenderer.material.color.b, 150f / 255);//降低透明度
        GemMgr.Instance.UpdateChangeBaseGemNum(true);
        mSequece = DOTween.Sequence();
        var tween = childrenScaleObj.DOScale(new Vector3(scaleValue, scaleValue, scaleValue), scaleTime);
        var tweenBack = childrenScaleObj.DOScale(Vector3.one, scaleTime);
        mSequece.Append(tween);
        mSequece.Append(tweenBack);
        mSequece.OnComplete(() =>
        {
            mMeshRenderer.material = (Material)CCResources.Instance.LoadResource(ResourcesMgr.Instance.gemColorsPath + gemColor.ToString());
            GemMgr.Instance.UpdateChangeBaseGemNum(false);
        });
    }

    private IEnumerator StartChangeOtherChangeBaseGem()
    {
        //等待时间之后被改变对象自身也会变色
        yield return new WaitForSeconds(GemMgr.Instance.baseGemChangeOtherColorWaitTime);
        for (int i = 0; i < otherGemList.Count; i++)
        {
            otherGemList[i].ChangeOtherChangeBaseGem();
        }
    }

    /// <summary>
    /// 播放结束缩小后消失tween
    /// </summary>
    public void PlayOverTween()
    {
        // The isOver flag stops the spreading calls between neighbours from playing the end
        // animation twice on the same gem.
        if (isOver)
        {
            return;
        }
        isOver = true;
        mMeshRenderer.material.color = new Color(mMeshRenderer.material.color.r, mMeshRenderer.material.color.g, mMeshRenderer.material.color.b, 100f / 255);//降低透明度
        // This sequence is local and is never stored in mSequece, so ChangeBaseGemColor cannot
        // kill it: the gem swells to 3.5 and shrinks to 0 at linear speed.
        Sequence mSequece = DOTween.Sequence();
        var tween = childrenScaleObj.DOScale(scaleValue * 2, scaleTime);
        var tweenBack = childrenScaleObj.DOScale(0, scaleTime);
        mSequece.Append(tween);
        mSequece.Append(tweenBack);
        mSequece.SetEase(Ease.Linear);
        mSequece.OnComplete(() =>
        {
            // The scale is set back to one before the child is hidden, so a later Init shows it at
            // normal size.
            childrenScaleObj.localScale = Vector3.one;
            GemMgr.Instance.UpdatePlayOverTweenNum();
            childrenScaleObj.gameObject.SetActive(false);
        });
        StartCoroutine(StartPlayOtherOverTween());
    }

    private IEnumerator StartPlayOtherOverTween()
    {
        //等待时间之后相连的宝石也会播放结束动画
        yield return new WaitForSeconds(GemMgr.Instance.baseGemChangeOtherColorWaitTime);
        for (int i = 0; i < otherGemList.Count; i++)
        {
            otherGemList[i].PlayOverTween();
        }
    }

    private IEnumerator StopTrigger()
    {
        // WaitForSeconds runs on scaled time, so this one-second window stretches while
        // Time.timeScale is 0.
        yield return new WaitForSeconds(1);
        isTrigger = false;
    }

    /// <summary>
    /// 点击时触发对应的按钮注册的方法（用于射击判定）
    /// </summary>
    private void OnMouseUpAsButton()
    {
        GemMgr.Instance.HitGemObjectEvent(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isTrigger)
        {
            // Only colliders tagged "BaseGem" are linked, and a gem already in the list is not
            // added twice.
            if (other.tag == "BaseGem")
            {
                for (int i = 0; i < otherGemList.Count; i++)
                {
                    if (other.GetComponent<BaseGem>() == otherGemList[i])
                    {
                        return;
                    }
                }
                otherGemList.Add(other.GetComponent<BaseGem>());
            }
        }
    }
}
