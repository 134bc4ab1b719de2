/*
 * Checks TimeUtils two ways: reading network time from a LocalServer that serves canned
 * time-source replies, and formatting durations and dates. The network test changes the shared
 * mode variable between calls, so the server lambda answers each GetNetTime call differently: all
 * sources readable, then only the clock source, then only the fallback pages. GetNetTime reports
 * through a callback, so each call is followed by stepping frames until the captured value is set.
 */
using System;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class TimeTests
    {
        /// <summary>The time sources of Resources/TimeSources.json, on this machine.</summary>
        const int SourcesPort = 18650;

        [Fact]
        public void NetworkTimeIsReadFromASourceOrFromItsFallbackPage()
        {
            // A fixed time of day today, in whole seconds, so the millisecond timestamp and the
            // formatted strings all convert back to an equal DateTime.
            var now = DateTime.Today.AddHours(10).AddMinutes(20).AddSeconds(30);
            long ms = new DateTimeOffset(now).ToUnixTimeMilliseconds();
            // 0: every source readable; 1: the timestamp sources unreadable and the clock down; 2: the clock unreadable and the others down.
            int mode = 0;
            const string down = "<title>502 Bad Gateway</title>";
            using (new LocalServer((req, body) =>
            {
                switch (req.Url.AbsolutePath)
                {
                    case "/time/0":
                    // Both JSON sources carry the expected instant as Unix milliseconds under
                    // data.t; in mode 1 they answer an unparseable body and in mode 2 the
                    // bad-gateway page.
                    case "/time/1": return (200, mode == 0 ? "{\"t\":0,\"data\":{\"t\":" + ms + "}}" : mode == 1 ? "busy" : down);
                    // In mode 1 only this page is readable, and the expected time is in the second
                    // of two elements with the same id.
                    case "/time/2": return (200, mode == 0 ? "<b id=\"clock\">HK</b><b id=\"clock\">10:20:30</b>" : mode == 2 ? "busy" : down);
                    // The two fallback pages are an hour apart, so the value the last call returns
                    // shows which page was read.
                    case "/page/0": return (200, "<input id=\"yourDateTime\" value=\"" + now.ToString("yyyy-MM-dd HH:mm:ss") + "\">");
                    case "/page/1": return (200, "<input id=\"yourDateTime\" value=\"" + now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss") + "\">");
                    default: return (200, down);
                }
            }, SourcesPort))
            {
                DateTime? got = null;
                TimeUtils.GetNetTime(t => got = t);
                Game.StepUntil(() => got != null);
                Assert.Equal(now, got);

                // Only the clock source is readable now; its 10:20:30 must come back as today's
                // date at that time, equal to now.
                mode = 1;
                got = null;
                TimeUtils.GetNetTime(t => got = t);
                Game.StepUntil(() => got != null);
                Assert.Equal(now, got);

                // The clock source's own page, once the others answer nothing readable.
                got = null;
                mode = 2;
                TimeUtils.GetNetTime(t => got = t);
                Game.StepUntil(() => got != null);
                Assert.Equal(now.AddHours(1), got);
            }
        }

        [Fact]
        public void DurationsAndDatesAreFormatted()
        {
            // 125 s is 2 min 5 s; 3725 s gains an hour field; the true flag adds tenths of a
            // second.
            Assert.Equal("02:05", TimeUtils.GetTimeStrExact(125));
            Assert.Equal("1:02:05", TimeUtils.GetTimeStrExact(3725));
            Assert.Equal("02:05.5", TimeUtils.GetTimeStrExact(125.5, true));
            Assert.Equal("1小時", TimeUtils.GetTimeStrChinese(3700));
            Assert.Equal("2分", TimeUtils.GetTimeStrChinese(125));
            // Under a minute, 30 s still reads as one minute.
            Assert.Equal("1分", TimeUtils.GetTimeStrChinese(30));

            var text = TimeUtils.GetDateTimeStr(new DateTime(2026, 12, 15, 8, 5, 3));
            // Only the day/month/year start and the unpadded hour at the end are pinned; the
            // middle of the string is left open.
            Assert.StartsWith("15/12/2026 ", text);
            Assert.EndsWith("8:05:03", text);
            // A local time taken through Unix milliseconds must come back as the same local time.
            Assert.Equal(new DateTime(2026, 12, 15, 8, 0, 0), TimeUtils.unixTime2Date(new DateTimeOffset(new DateTime(2026, 12, 15, 8, 0, 0)).ToUnixTimeMilliseconds()));
        }
    }
}
