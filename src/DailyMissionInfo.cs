using UnityEngine;

public class DailyMissionInfo
{
	public int index;
	public string takeType;
	public string missionType1;
	public string missionType2;
	public string target;
	public int targetValue;
	public string rewardType;
	public int rewardValue1;
	public int rewardValue2;	
	public string desc_localkey;
	public string missionIcon;
	
	public string localizedDesc
	{
		get
		{
			// Thousands separators are added, for example 12345 becomes "12,345".
			string str1 = string.Format("{0}", targetValue.ToString("#,##0"));
			string str2 = string.Empty;

			// An unlisted mission type leaves str2 empty.
			switch(missionType1)
			{
				case "Survival":
					str2 = Locale.Get("~Survival");
					break;
				case "Adventure":
					str2 = Locale.Get("~Adventure");
					break;
				case "Shop":
					str2 = Locale.Get("~Shop");
					break;
				case "DailyDungeon":
					str2 = Locale.Get("~DailyDungeon");
					break;
			}

			return Locale.Get(desc_localkey, str1, str2);
		}
	} 
}
