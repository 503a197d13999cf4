using System.Collections.Generic;
using UnityEngine;

public static class MyExtention
{
    /// <summary>
    /// Same count and the same numbers in the same order.
    /// </summary>
    public static bool ListEqual(List<int> a, List<int> b)
    {
        if (a.Count != b.Count)
        {
            return false;
        }
        for (int i = 0; i < a.Count; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }

    public static void SetActive(this SpriteRenderer spr, bool active)
    {
        spr.gameObject.SetActive(active);
    }
}
