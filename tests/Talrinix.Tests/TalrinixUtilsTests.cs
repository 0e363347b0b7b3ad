using System;
using System.Collections.Generic;
using System.IO;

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
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(severities[i], TalrinixUtils.GetSeverityName((TalrinixLibInterface.eSeverity)i));
                Assert.Equal((TalrinixLibInterface.eSeverity)i, TalrinixUtils.GetSeverity(severities[i]));
                Assert.Equal(statuses[i], TalrinixUtils.GetIssueStatusName((TalrinixLibInterface.eIssueStatus)i));
                Assert.Equal((TalrinixLibInterface.eIssueStatus)i, TalrinixUtils.GetIssueStatus(statuses[i]));
            }
            Assert.Equal(TalrinixLibInterface.eSeverity.None, TalrinixUtils.GetSeverity("COUNT"));
            Assert.Equal(TalrinixLibInterface.eIssueStatus.New, TalrinixUtils.GetIssueStatus(""));
        }

        [Fact]
        public void ObjectIdsAreEqualDictionaryKeysByElementDocumentAndLink()
        {
            Document host = ModelFile.Parse("level name=L1 elevation=0\n", "host.txt");
            Document link = ModelFile.Parse("level name=L1 elevation=0\n", "link.txt");
            ElementId id = new ElementId(1001);
            Dictionary<TalrinixUtils.kObjectId, int> map = new Dictionary<TalrinixUtils.kObjectId, int>
            {
                { new TalrinixUtils.kObjectId(id, host, ElementId.InvalidElementId), 0 },
                { new TalrinixUtils.kObjectId(id, link, new ElementId(5)), 1 },
                { new TalrinixUtils.kObjectId(id, link, new ElementId(6)), 2 },
            };

            Assert.Equal(0, map[new TalrinixUtils.kObjectId(new ElementId(1001), host, ElementId.InvalidElementId)]);
            Assert.Equal(2, map[new TalrinixUtils.kObjectId(new ElementId(1001), link, new ElementId(6))]);
            Assert.False(map.ContainsKey(new TalrinixUtils.kObjectId(id, link, ElementId.InvalidElementId)));
        }

        [Fact]
        public void ColoursPackAsRgba8WithRedInTheLowByte()
        {
            Assert.Equal(0x803300FFu, new TalrinixUtils.VECTOR4D(1.0, 0.0, 0.2, 0.5).ToRGBA8());
            Assert.Equal(0xFF000000u, new TalrinixUtils.VECTOR4D(-1.0, 0.0, 0.0, 2.0).ToRGBA8());
        }

        [Fact]
        public void IssueMarkersKeepTheIssueTheirElementsAndTheirSeverityMaterial()
        {
            Document doc = ModelFile.Parse("level name=L1 elevation=0\nwall name=W1 level=L1 box=0,0,0,10,1,10\n", "model.txt");
            string family = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "003_PririRia", "PririRiaIssue.rfa");
            TalrinixUtils.kReadIssue issue = new TalrinixUtils.kReadIssue
            {
                Name = "Clash 1", Number = 12, Reporter = "ann", Assignee = "bob", Severity = TalrinixLibInterface.eSeverity.High,
                Status = TalrinixLibInterface.eIssueStatus.Resolved, Summary = "W1 hits F1", CreationDate = "2024-01-02", DueDate = "2024-02-03",
                UserComments = "look", Operation = "Clash Test", UniqueId = "U-1", ObjectIds = new List<TalrinixLibInterface.kUniqueId>()
            };

            Material high = TalrinixUtils.GetOrCreateMaterial(doc, "Talrinix High Severity", new Color(255, 0, 0));
            Assert.Same(high, TalrinixUtils.GetOrCreateMaterial(doc, "Talrinix High Severity", new Color(0, 0, 0)));
            Transaction t = new Transaction(doc, "issue");
            t.Start();
            Family f;
            doc.LoadFamily(family, out f);
            FamilySymbol symbol = doc.GetElement(new List<ElementId>(f.GetFamilySymbolIds())[0]) as FamilySymbol;
            symbol.Activate();
            FamilyInstance marker = TalrinixUtils.CreateTalrinixIssueInstance(doc, symbol, new XYZ(1, 2, 3), issue, "1002, 7");
            t.Commit();
            TalrinixUtils.SetIssueElementMaterial(marker, high);

            TalrinixUtils.kReadIssue read = new TalrinixUtils.kReadIssue();
            TalrinixUtils.GetTalrinixIssueInstanceDetails(marker, ref read);
            Assert.Equal(new object[] { "Clash 1", 12, "ann", "bob", TalrinixLibInterface.eSeverity.High, TalrinixLibInterface.eIssueStatus.Resolved, "W1 hits F1", "2024-01-02", "2024-02-03", "look", "Clash Test", "U-1" },
                new object[] { read.Name, read.Number, read.Reporter, read.Assignee, read.Severity, read.Status, read.Summary, read.CreationDate, read.DueDate, read.UserComments, read.Operation, read.UniqueId });
            List<ElementId> ids = new List<ElementId>();
            TalrinixUtils.GetIssueElementAssociatedObjectElementIds(marker, ref ids);
            Assert.Equal(new[] { 1002, 7 }, ids.ConvertAll(id => id.IntegerValue));
            Assert.Equal(high.Id, marker.LookupParameter("Material").AsElementId());
        }
    }
}
