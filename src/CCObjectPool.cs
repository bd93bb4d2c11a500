/*
 * Reuses copies of a prefab. GetObj hands out an inactive copy made earlier from the same prefab,
 * reparented and activated, or else instantiates a new copy and tracks it. Recycling only
 * deactivates the copy, so it stays in its pool list and under its last parent until the next
 * GetObj takes it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按预制体保存复制出来的对象，回收的对象隐藏后等待复用
/// </summary>
public class CCObjectPool
{
    private static CCObjectPool instance;
    public static CCObjectPool Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CCObjectPool();
            }
            return instance;
        }
    }

    private Dictionary<GameObject, List<GameObject>> poolDic = new Dictionary<GameObject, List<GameObject>>();

    public GameObject GetObj(GameObject prefab, Transform parent)
    {
        List<GameObject> list;
        if (!poolDic.TryGetValue(prefab, out list))
        {
            list = new List<GameObject>();
            poolDic[prefab] = list;
        }
        // 场景重建后被销毁的对象不再复用
        list.RemoveAll(o => o == null);
        for (int i = 0; i < list.Count; i++)
        {
            // activeSelf is checked rather than activeInHierarchy, so a copy that is itself active
            // under an inactive parent still counts as in use.
            if (!list[i].activeSelf)
            {
                list[i].transform.SetParent(parent);
                list[i].SetActive(true);
                return list[i];
            }
        }
        GameObject obj = Object.Instantiate(prefab, parent);
        obj.SetActive(true);
        list.Add(obj);
        return obj;
    }

    public void RecycleObj(GameObject obj)
    {
        obj.SetActive(false);
    }
}
