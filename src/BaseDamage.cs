/// <summary>
/// 한 번의 타격: GameManager.AddEnemyKillCount/AddEnemyHitCount가 받는다. 어느 쪽도 그 멤버를 쓰지 않는다.
/// </summary>
public class BaseDamage
{
}
