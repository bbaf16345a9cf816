/*
 * Scrolls an NGUI scroll view up and down by itself when its content is taller than the view.
 * Movement is forced to vertical, and the drag amount is reset to the top otherwise.
 */
using UnityEngine;

public class AutoFlow : MonoBehaviour {

    private UIScrollView scrollView = null;
    public float speed = 1f;

    void Start()
    {
        scrollView = GetComponent<UIScrollView>();   
        if(scrollView != null)
            scrollView.movement = UIScrollView.Movement.Vertical;
    }

    void Update()
    {
        //스크롤 움직이고 있는 중에는 실행하지 않음
        if (scrollView.shouldMoveVertically == true)
        {
            // PingPong sweeps t from 0 to 1 and back. With speed 1, one sweep takes 2 seconds, and
            // a larger speed slows it.
            float t = Mathf.PingPong(Time.time / speed * 0.5f, 1f);
            scrollView.SetDragAmount(0, t, false);
        }
        else
            scrollView.SetDragAmount(0, 0, false);
    }
}
