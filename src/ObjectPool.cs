/*
 * Static pool keyed by the original prefab. GetGameObject reuses an inactive clone or instantiates
 * a new one and activates it. ReleaseGameObject either deactivates a clone for reuse or destroys
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// オブジェクトプール
/// 元のオブジェクトごとに複製を貯め、使っていない(非アクティブな)複製を使い回す
/// </summary>
public static class ObjectPool
{
    private static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    /// <summary>
    /// 空いている複製を返す(無ければ複製を作る)
    /// </summary>
    public static GameObject GetGameObject(GameObject original)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(original, out pool))
        {
            pool = new List<GameObject>();
            pools.Add(original, pool);
        }
        // Destroyed clones compare equal to null in Unity, so they are dropped before the search
        // for a free one.
        pool.RemoveAll(obj => obj == null);
        GameObject free = pool.Find(obj => !obj.activeSelf);
        if (free == null)
        {
            // New clones join the pool so that a later release can make them reusable.
            free = Object.Instantiate(original);
            pool.Add(free);
        }
        free.SetActive(true);
        return free;
    }

    /// <summary>
    /// 複製をプールに戻す(destroyがtrueなら破棄する)
    /// </summary>
    public static void ReleaseGameObject(GameObject obj, bool destroy)
    {
        // A destroyed clone is removed from its pool on the next GetGameObject call for its
        // original.
        if (destroy)
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
    }
}
