/// <summary>
/// 한 번의 타격: UIManager.CreateUIDamage가 받는 값들.
/// </summary>
public class BaseDamage
{
    public float m_fDamage;
    public InGameDefine.eDamageSource m_eSource;
    public bool m_bCritical;
}
