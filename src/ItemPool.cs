using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 프리팹별 오브젝트 풀: 꺼져 있는 복제본을 다시 쓰고, 없으면 새로 복제한다. 쓰고 난 오브젝트는 스스로
/// 꺼지면 풀로 돌아온다.
/// </summary>
public static class ItemPool
{
    private static Dictionary<GameObject, List<GameObject>> s_dicPool = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Instantiate(GameObject a_objPrefab)
    {
        if (a_objPrefab == null)
            return null;

        List<GameObject> listItem;
        if (!s_dicPool.TryGetValue(a_objPrefab, out listItem))
        {
            listItem = new List<GameObject>();
            s_dicPool.Add(a_objPrefab, listItem);
        }

        // 씬이 바뀌며 없어진 복제본은 뺀다.
        listItem.RemoveAll(delegate(GameObject item) { return item == null; });

        GameObject obj = listItem.Find(delegate(GameObject item) { return !item.activeSelf; });
        if (obj == null)
        {
            obj = Object.Instantiate(a_objPrefab) as GameObject;
            listItem.Add(obj);
        }
        obj.SetActive(true);

        return obj;
    }
}
