using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// The daily replay bonus. The first call on a new day takes that day's bonus and returns the
/// number of days in a row played before it (0 when yesterday was missed); RewardPopUp pays on
/// that number. Later calls the same day return the time left until tomorrow as "hh:mm:ss".
/// </summary>
public static class ReplayBonusManager
{
	private const string lastBonusDateKey = "ReplayBonusDate";
	private const string bonusDayKey = "ReplayBonusDay";
	private const string dateFormat = "yyyy-MM-dd";

	public static string GetTimeDifference ()
	{
		DateTime now = DateTime.Now;
		DateTime lastBonusDate;
		bool taken = DateTime.TryParseExact (PlayerPrefs.GetString (lastBonusDateKey, string.Empty), dateFormat,
			CultureInfo.InvariantCulture, DateTimeStyles.None, out lastBonusDate);

		if (taken && lastBonusDate == now.Date)
			return (now.Date.AddDays (1) - now).ToString (@"hh\:mm\:ss");

		int day = 0;
		if (taken && lastBonusDate == now.Date.AddDays (-1))
			day = PlayerPrefs.GetInt (bonusDayKey, 0) + 1;

		PlayerPrefs.SetString (lastBonusDateKey, now.Date.ToString (dateFormat, CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt (bonusDayKey, day);
		PlayerPrefs.Save ();
		return day.ToString ();
	}
}
