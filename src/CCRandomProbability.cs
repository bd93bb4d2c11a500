/*
 * Keeps named weight tables and draws one key from a table by walking the cumulative weights. A
 * zero weight is never drawn, because rand is never below zero when it is compared.
 */
using System.Collections.Generic;

/// <summary>
/// 按权重随机：每张表是(key, 权重)的列表，抽中某个key的概率是它的权重除以权重之和
/// </summary>
public class CCRandomProbability
{
    private static CCRandomProbability instance;
    public static CCRandomProbability Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CCRandomProbability();
            }
            return instance;
        }
    }

    private Dictionary<string, List<KeyValuePair<float, float>>> probabilityDic = new Dictionary<string, List<KeyValuePair<float, float>>>();

    public void SetRandomProbability(string name, List<KeyValuePair<float, float>> dic)
    {
        probabilityDic[name] = dic;
    }

    /// <summary>
    /// 抽取一次，返回抽中的key
    /// </summary>
    public float GetRandomProbability(string name)
    {
        // An unknown name throws KeyNotFoundException. An empty table gives a sum of 0, and the
        // final dic[-1] then throws.
        List<KeyValuePair<float, float>> dic = probabilityDic[name];
        float sum = 0;
        for (int i = 0; i < dic.Count; i++)
        {
            sum += dic[i].Value;
        }
        // Example: weights (a:1, b:3) give a sum of 4. With rand 2.5, a fails since 2.5 is not
        // below 1; rand becomes 1.5, which is below 3, so b is drawn.
        float rand = UnityEngine.Random.Range(0f, sum);
        for (int i = 0; i < dic.Count; i++)
        {
            if (rand < dic[i].Value)
            {
                return dic[i].Key;
            }
            rand -= dic[i].Value;
        }
        // 浮点误差落到末尾时，取最后一个有权重的key
        for (int i = dic.Count - 1; i >= 0; i--)
        {
            if (dic[i].Value > 0)
            {
                return dic[i].Key;
            }
        }
        return dic[dic.Count - 1].Key;
    }
}
