/*
 * Shows a large object array in an NGUI grid while creating only the items near the visible area.
 * Items are grouped into pages of one screenful of rows. Each frame, Update finds the current row
 * from the clip panel and asks UpdatePages for pages covering two pages either side; missing pages
 * are built from a pool, and pages out of range give their items back. The first grid child is the
 * template whose size sets the spacing. A new model, or re-enabling the object, clears every page
 * so that the pages are rebuilt.
 */
using System.Collections.Generic;
using MatchUp.UI;
using UnityEngine;
using Object = UnityEngine.Object;

public class DListViewController : MVController
{
    /// <summary>
    /// Holds a page number and the item objects shown for it. Clear only hides the items; ClearPage
    /// returns them to the pool first.
    /// </summary>
    public class Page
    {
        public int pageNo;
        public List<GameObject> items = new List<GameObject>();

        public Page(int p)
        {
            pageNo = p;
        }

        public void	Clear()
        {
            // 실제 클리어
            foreach	(GameObject	a in items)
            {
                a.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reuses inactive item objects before cloning the template. Only objects handed back through
    /// Add are searched, so new clones join the pool when their page is cleared.
    /// </summary>
    class ItemPool
    {
        public GameObject template;
        List<GameObject> m_items = new List<GameObject>();

        /// <summary>
        /// Only the first call takes effect. The template is hidden so that it does not show up as
        /// a list entry.
        /// </summary>
        public void SetTemplateOnce(GameObject	t)
        {
            if (template == null)
            {
                template = t;
                template.SetActive(false);
                template.transform.position = t.transform.position;
            }
        }

        public void	Add(GameObject t, bool active)
        {
            t.SetActive(active);
            m_items.Add(t);
        }

        public GameObject Instantiate()
        {
            GameObject r = m_items.Find(obj =>
            {
                return !obj.activeSelf;
            }) ;

            if (r != null)
            {
                return r;
            }

            return Object.Instantiate(template) as GameObject;
        }
    }

    public UIGrid m_gridForList;

    /// <summary>
    /// Items per page: the rows that fit in the clip panel plus one, times columns. It stays zero
    /// until the first Update measures it.
    /// </summary>
    private int pageSize;
    public int columns = 4;
    public Vector2 padding = Vector2.zero;

    public List<Page> cachedPages = new List<Page>();
    ItemPool pool = new	ItemPool();
    UIPanel	clipPanel;
    Vector3 itemSize = Vector3.zero;

    /// <summary>
    /// The model viewed as an object array; it is null when the model is not an object array.
    /// </summary>
    object[] m_array
    {
        get { return m_model as object[]; }
    }

    public void SetArrayModel(object[] array)
    {
        m_model	= array;
        RefreshUI();
    }

    void OnEnable()
    {
        RefreshUI();
    }

    // 일정 간격에 대한 리스트를 만들면서 아래 공간에도 채워준다.
    public void AddPage(int p)
    {
        Page t	= new Page(p);
        cachedPages.Add(t);
        // Indices past the end of the array are skipped, so the last page can be partly filled.
        // For example, with pageSize 12, page 2 covers indices 24 to 35.
        for (int i = 0;	i < pageSize; i++)
        {
            var	index =	p * pageSize + i;
            if (m_array.Length > index)
            {
                GameObject item	= pool.Instantiate();
                t.items.Add(item);
                item.transform.parent = m_gridForList.transform;
                item.transform.localPosition = GetIndexedItemBounds(index).center;
                item.transform.localScale =	transform.localScale;
                FillItem(item, m_array[index]);
                item.SetActive(true);
            }
        }
    }

    // 리스트를 지운다.
    public void ClearPage(Page	p)
    {
        foreach (var a in p.items)
        {
            pool.Add(a,	false);
        }
        // The items are first handed to the pool and then hidden, and being inactive is what marks
        // them as free for reuse.
        p.Clear();
    }

    // 구성되어 있는 리스트 풀링
    // visibleSpan: 보여지는 아이템 시작과 끝 인덱스
    public void UpdatePages(Vector2	visibleSpan)
    {
        // 그려진 리스트 기준
        // 이전 리스트 만들기
        int minPage = (int)visibleSpan.x / pageSize;
        int maxPage = (int)visibleSpan.y / pageSize;
        // Indices divide by pageSize into page numbers. For example, the span (0, 40) with
        // pageSize 12 covers pages 0 to 3, and any page not yet cached is built.
        for (int p = minPage; p <= maxPage; p++)
        {
            Page t = cachedPages.Find(t2 =>
            {
                return p ==	t2.pageNo;
            });
            if (t == null)
            {
                AddPage(p);
            }
        }

        // 범위를 벗어난 리스트 찾아서 돌면서 제거
        List<Page> outOfRangeList = cachedPages.FindAll(obj =>
        {
            return obj.pageNo <	minPage	|| obj.pageNo > maxPage;
        });
        // Out-of-range pages are collected first, because removing from cachedPages while
        // enumerating it would throw.
        foreach	(var p in outOfRangeList)
        {
            ClearPage(p);
            cachedPages.Remove(p);
        }
    }

    private void ClearPages()
    {
        foreach (var p in cachedPages)
        {
            ClearPage(p);
        }
        cachedPages.Clear();
    }

    protected override void RefreshUI()
    {
        ClearPages();
    }

    /// <summary>
    /// Measures t's widget bounds relative to itself and scales them by its local scale, giving the
    /// footprint that is used as the grid spacing.
    /// </summary>
    Vector3 GetBounds(Transform t)
    {
        Bounds r = NGUIMath.CalculateRelativeWidgetBounds(t);
        Vector3	s = t.localScale;
        r.min =	Vector3.Scale(r.min, s);
        r.max =	Vector3.Scale(r.max, s);
        return r.size;
    }

    // 해당 인덱스의	아이템 Bound
    Bounds GetIndexedItemBounds(int index)
    {
        // The center terms reduce to x = col*(width+2*padding.x) and y =
        // -row*(height+2*padding.y), with z copied from the template. For example, with 4 columns,
        // index 9 is column 1, row 2, so a 100x50 item with no padding is centered at (100, -100).
        var	col	= index % columns;
        var	row	= index / columns;
        return new Bounds()
        {
            center = new Vector3(col * itemSize.x - itemSize.x / 2f, -row * itemSize.y + itemSize.y / 2f, 0)
                + new Vector3(padding.x	* 2 * (col - 1), -padding.y	* 2	* (row - 1), 0)
                + new Vector3(padding.x	* 2 + itemSize.x * .5f,	-padding.y * 2 - itemSize.y	* .5f, pool.template.transform.localPosition.z),
            size = itemSize
        };
    }

    protected void CreateListItem(object[] enumerable)
    {
        SetArrayModel(enumerable);
    }

    // 해당 object가 표시된 GameObject	찾기.
    // 재활용된 다른 GameObject	일 수 있으므로 확인.
    public GameObject Get(int index)
    {
        // Items are recycled, so the child whose model is the same object as the array entry is
        // searched for. The result is null when the index is out of range or the entry is not
        // currently shown.
        var cs = GetComponentsInChildren<MVController>();
        if (m_array.Length > index)
        {
            MVController val = System.Array.Find(cs, element =>
            {
                return element.m_model == m_array[index];
            });
            if (val != null)
            {
                return val.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Hands the model to the item's MVController, if it has one, and removes any UIPanel from the
    /// item.
    /// </summary>
    protected virtual void FillItem(GameObject ui, object o)
    {
        var c = ui.GetComponent<MVController>();
        if (c != null)
        {
            c.SetModel(o);
        }
        Radical.RemoveComponent(ui,	typeof(UIPanel));
    }

    protected void ResetPosition()
    {
        if (m_gridForList)
        {
            UIManager.Instance.UIGridResetPosition(m_gridForList);
            m_gridForList.repositionNow = true;
            m_gridForList.Reposition();
        }
    }

    void Update()
    {
        // Layout is measured on the first frame and needs the grid's first child to exist by then.
        // For example, a clip height of 400, a clip center y of 0 and an item height of 100 give
        // (400+100)/100 = 5 rows, so with 4 columns pageSize is 20.
        if (pageSize == 0)
        {
            var	item = m_gridForList.transform.GetChild(0).gameObject;
            itemSize = GetBounds(item.transform);
            clipPanel =	NGUITools.FindInParents<UIPanel>(m_gridForList.gameObject);

            // 보여질 전체 컬럼
            pageSize = (int)((clipPanel.clipRange.w - clipPanel.clipRange.y + itemSize.y) / itemSize.y) * columns;

            pool.SetTemplateOnce(item);
        }

        if (m_array != null)
        {
            var	clip = clipPanel.clipRange;
            // For example, a clip height of 400, center y 0, offset y -250 and item height 100
            // give (400-0+250)/100 = 6.5, truncated to row 6.
            int	firstRow = (int)((clip.w - clip.y - clipPanel.clipOffset.y) / itemSize.y);	// 첫번째 줄 번호
            // This is the first index of that row. The requested span runs two pages before and
            // after it, clamped to 0 and the last array index, so items just outside the clip are
            // already in place.
            int	firstItemOffset = firstRow * columns;				// 첫번째 줄 index
            // ClipRange	아래의	offset 이미지 출력해서 어색함 방지
            UpdatePages(new	Vector2(Mathf.Max(0, firstItemOffset - pageSize	* 2), Mathf.Min(m_array.Length -1, firstItemOffset + pageSize * 2)));
        }

    }
}
