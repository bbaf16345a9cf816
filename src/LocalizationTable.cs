/*
 * Requests the localization sheet, hands its raw bytes to Localization.LoadCSV, then sets a static
 * loaded flag.
 */
using UnityEngine;
public class LocalizationTable : ITable
{
	public static bool m_bLocaleLoaded = false;
	public void Reset()
	{
		m_bLocaleLoaded = false;
	}
	public void Load()
	{
        WWWData.RequestReadFromGoogleDrive(DataGID.GoogleID.Localization, delegate(WWWData www) {
            Localization.LoadCSV(www.Bytes);
            Localization.language = Localization.language;
            m_bLocaleLoaded = true;
        });
	}
	
}
