/*
 * Checks that the shipped tables are loaded at startup and feed what saved managers and props
 * read. It also checks that exporting the shipped sheets reproduces the shipped table bytes
 * exactly.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class ConfigTests
    {
        [Fact]
        public void TheStartLoadsTheTablesThatSavedManagersAndPropsRead()
        {
            Assert.True(Mgr.protoMgr.IsInited());
            // SetManagers fills priority from the table, so id 2 gets 2 while id 99 is left at 0.
            var managers = new List<ManagerInfo> { new ManagerInfo { id = 2 }, new ManagerInfo { id = 99 } };
            new PlayerInfo().SetManagers(managers);
            Assert.Equal(2, managers[0].priority);
            Assert.Equal(0, managers[1].priority);

            var gem = new PropInfo { PropId = (int)ePropId.Gem };
            Assert.Equal("Icon_Gem", gem.GetIconUrl());
            Assert.Equal("BigIcon_Gem", gem.GetBigIconUrl());
            Assert.Equal(new[] { 100, 200, 400 }, Mgr.protoMgr.GetData().m_ManagerData[0].UpgradeRes);
        }

        [Fact]
        public void ExportingTheShippedSheetsGivesTheShippedTables()
        {
            var folder = Path.Combine(Resources.root, "Protos");
            // The comparison is byte for byte, so any difference in ordering or encoding fails the
            // test.
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "DataSources.bytes")), TableExport.Export(folder));
        }
    }
}
