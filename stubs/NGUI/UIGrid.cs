// Stand-in for NGUI's UIGrid: lays its active children out in one row of cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        int x = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf)
                continue;
            t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
        }
    }
}
