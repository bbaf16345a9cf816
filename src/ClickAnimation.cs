/*
 * On click, plays the on or off animation clip depending on the current value of the UIToggle on
 * the same object.
 */
using UnityEngine;

public class ClickAnimation : MonoBehaviour
{
    public Animation animation;
    public string onAni;
    public string offAni;

    void OnClick()
    {
        UIButton btn = GetComponent<UIButton>();
        UIToggle tog = GetComponent<UIToggle>();
        if(tog.value)
        {
            animation.Play(onAni);
        }
        else
        {
            animation.Play(offAni);
        }
    }
}
