/*
 * Checks helper rules in TalrinixUtils without starting the host: level keys that combine an
 * element id with a document index, severity and status name mapping, kObjectId equality as a
 * dictionary key, and RGBA8 packing of colours.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Xunit;

namespace Talrinix.Tests
{
    /// <summary>
    /// The TalrinixUtils rules the export and the issue dialogs rest on.
    /// </summary>
    public class TalrinixUtilsTests
    {
        [Fact]
        public void LevelKeysKeepEqualLevelIdsOfTwoDocumentsApart()
        {
            ElementId level = new ElementId(1001);
            // The same level id 1001 under document indexes 0 and 1 must give two distinct long
            // keys, or the initializer would throw on a duplicate key.
            Dictionary<long, uint> levels = new Dictionary<long, uint>
            {
                { TalrinixUtils.GetElementRevitLevelId(level, 0), 7 },
                { TalrinixUtils.GetElementRevitLevelId(level, 1), 8 },
            };

            Assert.Equal(7u, TalrinixUtils.GetElementTalrinixLevelId(level, 0, ref levels));
            Assert.Equal(8u, TalrinixUtils.GetElementTalrinixLevelId(level, 1, ref levels));
            Assert.Equal(0u, TalrinixUtils.GetElementTalrinixLevelId(new ElementId(1002), 0, ref levels));
        }

        [Fact]
        public void SeverityAndStatusNamesRoundTripAsTheIssueGridShowsThem()
        {
            string[] severities = { "None", "Low", "Medium", "High", "Critical" };
            string[] statuses = { "New", "Assigned", "Invalid", "Resolved", "Verified" };
            // The enum values 0 to 4 follow the order of the two name arrays.
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(severities[i], TalrinixUtils.GetSeverityName((TalrinixLibInterface.eSeverity)i));
                Assert.Equal((TalrinixLibInterface.eSeverity)i, TalrinixUtils.GetSeverity(severities[i]));
                Assert.Equal(statuses[i], TalrinixUtils.GetIssueStatusName((TalrinixLibInterface.eIssueStatus)i));
                Assert.Equal((TalrinixLibInterface.eIssueStatus)i, TalrinixUtils.GetIssueStatus(statuses[i]));
            }
            // Names outside the list fall back to the first value: COUNT gives None and an empty
            // string gives New.
            Assert.Equal(TalrinixLibInterface.eSeverity.None, TalrinixUtils.GetSeverity("COUNT"));
            Assert.Equal(TalrinixLibInterface.eIssueStatus.New, TalrinixUtils.GetIssueStatus(""));
        }

        [Fact]
        public void ObjectIdsAreEqualDictionaryKeysByElementDocumentAndLink()
        {
            Document host = ModelFile.Parse("level name=L1 elevation=0\n", "host.txt");
            Document link = ModelFile.Parse("level name=L1 elevation=0\n", "link.txt");
            ElementId id = new ElementId(1001);
            // Keys are equal when element id, document and link instance id all match; keys
            // differing only in link id are separate entries.
            Dictionary<TalrinixUtils.kObjectId, int> map = new Dictionary<TalrinixUtils.kObjectId, int>
            {
                { new TalrinixUtils.kObjectId(id, host, ElementId.InvalidElementId), 0 },
                { new TalrinixUtils.kObjectId(id, link, new ElementId(5)), 1 },
                { new TalrinixUtils.kObjectId(id, link, new ElementId(6)), 2 },
            };

            // Fresh ElementId objects find the entries, so equality goes by id value rather than
            // reference.
            Assert.Equal(0, map[new TalrinixUtils.kObjectId(new ElementId(1001), host, ElementId.InvalidElementId)]);
            Assert.Equal(2, map[new TalrinixUtils.kObjectId(new ElementId(1001), link, new ElementId(6))]);
            Assert.False(map.ContainsKey(new TalrinixUtils.kObjectId(id, link, ElementId.InvalidElementId)));
        }

        [Fact]
        public void ColoursPackAsRgba8WithRedInTheLowByte()
        {
            // Red 1.0 gives FF in the low byte, green 0 gives 00, blue 0.2 gives 0x33 (51) and
            // alpha 0.5 gives 0x80 in the high byte.
            Assert.Equal(0x803300FFu, new TalrinixUtils.VECTOR4D(1.0, 0.0, 0.2, 0.5).ToRGBA8());
            // Out-of-range channels clamp: red -1.0 becomes 00 and alpha 2.0 becomes FF.
            Assert.Equal(0xFF000000u, new TalrinixUtils.VECTOR4D(-1.0, 0.0, 0.0, 2.0).ToRGBA8());
        }
    }
}
