using UnityEngine;

// 미션 시스템이 버전업 되면서 사용하지 않는걸로 변경됨
public class StanceEventInfo
{
	public int Level;						// 레벨.
	public int Item_Index;					// 소모할 아이템 index  > Item Table ID
	public string icon = string.Empty;		// 아이콘 리소스 이름
}

/// <summary>
/// Has no members.
/// </summary>
public class StanceEventInfoTable
{
	public StanceEventInfoTable()
	{
	}
}
