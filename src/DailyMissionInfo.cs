/*
 * Describes one daily mission row and builds its localized description from a format key, the
 * grouped target value and a localized mission type name.
 */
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
			// Groups thousands, so 12500 becomes 12,500, using the current culture's separators.
			string targetText = string.Format("{0}", targetValue.ToString("#,##0"));
			string typeName = string.Empty;

			// An unlisted mission type leaves typeName empty.
			switch(missionType1)
			{
				case "Survival":
					typeName = Locale.Get("~Survival");
					break;
				case "Adventure":
					typeName = Locale.Get("~Adventure");
					break;
				case "Shop":
					typeName = Locale.Get("~Shop");
					break;
				case "DailyDungeon":
					typeName = Locale.Get("~DailyDungeon");
					break;
			}

			// The target text and type name are passed to Locale.Get as extra arguments after the
			// description key.
			return Locale.Get(desc_localkey, targetText, typeName);
		}
	} 
}
