/*
 * Checks that Mgr.saveMgr records can be read back at once and after a Restart, which builds a new
 * manager. The stored string never holds the value as plain text. The None key reads as an empty
 * string, and a deleted key stays gone after a reload.
 */
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class SaveRecordTests
    {
        readonly Game game;

        public SaveRecordTests(Game game)
        {
            this.game = game;
        }

        [Fact]
        public void RecordsAreKeptReadAndDeletedAcrossARestart()
        {
            var key = (eRecord)7;
            Mgr.saveMgr.SetRecord(key, "first chapter");
            Assert.True(Mgr.saveMgr.HasRecord(key));
            Assert.Equal("first chapter", Mgr.saveMgr.GetValue(key));
            // The Record key's stored string must not contain the value in plain text.
            Assert.DoesNotContain("first chapter", PlayerPrefs.GetString(eKeys.Record.ToString()));

            var before = Mgr.saveMgr;
            game.Restart();
            Assert.NotSame(before, Mgr.saveMgr);
            Assert.Equal("first chapter", Mgr.saveMgr.GetValue(key));
            Assert.Equal("", Mgr.saveMgr.GetValue(eRecord.None));

            Mgr.saveMgr.DeleteKey(key);
            game.Restart();
            Assert.False(Mgr.saveMgr.HasRecord(key));
            Assert.Equal("", Mgr.saveMgr.GetValue(key));
        }
    }
}
