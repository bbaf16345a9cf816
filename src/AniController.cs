using UnityEngine;

/// <summary>
/// 캐릭터 애니메이션 재생: 켜져 있는 모델의 Animation, 없으면 Animator 트리거로 재생한다.
/// </summary>
public class AniController : MonoBehaviour
{
    public void PlayAnimation(string a_strName)
    {
        // 모델은 CharacterSwitch로 바뀌므로 매번 켜진 모델에서 찾는다.
        Animation animation = GetComponentInChildren<Animation>();
        if (animation != null)
        {
            animation.Play(a_strName);
            return;
        }

        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
            animator.SetTrigger(a_strName);
    }
}
