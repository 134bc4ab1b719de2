/*
 * Records the first sign-up date in PlayerPrefs once and reports how many whole days have passed
 * since then.
 */
using System;
using UnityEngine;

public class SignupUtils
{
	public static int GetSignupDays()
	{
		DateTime dateTime = TimeUtils.GetDateTime();
		int year = PlayerPrefs.GetInt("SIGNUP_YEAR", dateTime.Year);
		int month = PlayerPrefs.GetInt("SIGNUP_MONTH", dateTime.Month);
		int day = PlayerPrefs.GetInt("SIGNUP_DAY", dateTime.Day);
		DateTime t = new DateTime(year, month, day);
		// The stored date is at midnight and the cast drops the fraction. Signing up on the 3rd
		// and asking on the 5th at 10:00 gives 2; with nothing stored it gives 0.
		return (int)(dateTime - t).TotalDays;
	}

	public static bool Signup()
	{
		if (!SignupUtils.CanSignup())
		{
			return false;
		}
		DateTime dateTime = TimeUtils.GetDateTime();
		PlayerPrefs.SetInt("SIGNUP_YEAR", dateTime.Year);
		PlayerPrefs.SetInt("SIGNUP_MONTH", dateTime.Month);
		PlayerPrefs.SetInt("SIGNUP_DAY", dateTime.Day);
		return true;
	}

	public static bool CanSignup()
	{
		// Only the year key is checked, so once it is present Signup never overwrites the date.
		return !PlayerPrefs.HasKey("SIGNUP_YEAR");
	}
}
