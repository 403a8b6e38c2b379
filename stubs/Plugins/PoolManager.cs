// Stand-in for the pooling library's PoolManager: one pool of ObjectPoolContainer per prefab.
using System.Collections.Generic;
using MonsterLove.Collections;
using UnityEngine;

public static class PoolManager {
    private static Dictionary<GameObject, List<ObjectPoolContainer<GameObject>>> _pools = new Dictionary<GameObject, List<ObjectPoolContainer<GameObject>>>();
    private static Dictionary<GameObject, ObjectPoolContainer<GameObject>> _lookup = new Dictionary<GameObject, ObjectPoolContainer<GameObject>>();

    private static List<ObjectPoolContainer<GameObject>> Pool(GameObject p_prefab) {
        List<ObjectPoolContainer<GameObject>> pool;
        if(!_pools.TryGetValue(p_prefab, out pool)) {
            _pools[p_prefab] = pool = new List<ObjectPoolContainer<GameObject>>();
        }
        // Objects destroyed by a scene load leave the pool.
        pool.RemoveAll(c => c.Item == null);
        return pool;
    }

    private static ObjectPoolContainer<GameObject> Create(GameObject p_prefab, List<ObjectPoolContainer<GameObject>> p_pool) {
        var container = new ObjectPoolContainer<GameObject>();
        container.Item = Object.Instantiate(p_prefab);
        p_pool.Add(container);
        _lookup[container.Item] = container;
        return container;
    }

    // Fills the prefab's pool up to p_size deactivated objects (p_flag: the library's option, no effect here).
    public static void WarmPool(GameObject p_prefab, int p_size, bool p_flag) {
        var pool = Pool(p_prefab);
        while(pool.Count < p_size) {
            Create(p_prefab, pool).Item.SetActive(false);
        }
    }

    public static GameObject SpawnObject(GameObject p_prefab) {
        return SpawnObject(p_prefab, Vector3.zero, Quaternion.identity);
    }

    // Hands out a free pooled object (or a new one) placed at p_position, then activates it.
    public static GameObject SpawnObject(GameObject p_prefab, Vector3 p_position, Quaternion p_rotation) {
        var pool = Pool(p_prefab);
        var container = pool.Find(c => !c.Used) ?? Create(p_prefab, pool);
        container.Consume();
        GameObject spawned = container.Item;
        spawned.transform.position = p_position;
        spawned.transform.rotation = p_rotation;
        spawned.SetActive(true);
        return spawned;
    }

    // Deactivates the object; a pooled one is handed out again by the next SpawnObject.
    public static void ReleaseObject(GameObject p_object) {
        ObjectPoolContainer<GameObject> container;
        if(_lookup.TryGetValue(p_object, out container)) {
            container.Release();
        }
        p_object.SetActive(false);
    }

    // Forgets every pool (the objects themselves go with the scene).
    public static void ClearAll() {
        _pools.Clear();
        _lookup.Clear();
    }
}
