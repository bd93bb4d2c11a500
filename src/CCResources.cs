/*
 * A lazily created singleton that caches Resources.Load results by path. A cached entry that
 * compares equal to null, such as an object destroyed with an earlier scene or a path that loaded
 * nothing, is loaded again on the next request.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resources.Load，按路径缓存
/// </summary>
public class CCResources
{
    private static CCResources instance;
    public static CCResources Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CCResources();
            }
            return instance;
        }
    }

    private Dictionary<string, Object> resourcesDic = new Dictionary<string, Object>();

    public Object LoadResource(string path)
    {
        Object obj;
        // 已被销毁的缓存（场景重建时）重新加载
        if (!resourcesDic.TryGetValue(path, out obj) || obj == null)
        {
            obj = Resources.Load(path);
            // A null result is stored too, and it is retried on the next call.
            resourcesDic[path] = obj;
        }
        return obj;
    }
}
