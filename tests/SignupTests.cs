/*
 * Checks the first-signup date kept in PlayerPrefs: with the year key deleted a signup is
 * possible, the first Signup records today and refuses a second, and the day count is today less
 * the stored year, month and day.
 */
using System;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class SignupTests
    {
        [Fact]
        public void TheFirstSignupDateIsRecordedOnceAndTheDaysSinceAreCounted()
        {
            PlayerPrefs.DeleteKey("SIGNUP_YEAR");
            Assert.Equal(0, SignupUtils.GetSignupDays());
            Assert.True(SignupUtils.CanSignup());
            Assert.True(SignupUtils.Signup());
            Assert.False(SignupUtils.CanSignup());
            Assert.False(SignupUtils.Signup());
            Assert.Equal(0, SignupUtils.GetSignupDays());

            // Writing a date three days back into the three keys yields a count of 3.
            var earlier = DateTime.Now.AddDays(-3);
            PlayerPrefs.SetInt("SIGNUP_YEAR", earlier.Year);
            PlayerPrefs.SetInt("SIGNUP_MONTH", earlier.Month);
            PlayerPrefs.SetInt("SIGNUP_DAY", earlier.Day);
            Assert.Equal(3, SignupUtils.GetSignupDays());
        }
    }
}
