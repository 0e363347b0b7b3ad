/*
 * Presses the Uncut, Unjoin, Ungroup and Unpin buttons through the host and checks both the counts
 * each command prints, captured by TestSupport, and the model afterwards. Models are four stacked
 * walls plus cut, join or group lines, or an example model from the output folder.
 */
using System.Linq;

using Autodesk.Revit.DB;
using Xunit;

namespace Talrinix.Tests
{
    /// <summary>
    /// Uncut All, Unjoin All and Ungroup All pressed on the ribbon, as the program runs them.
    /// </summary>
    public class ToolCommandTests
    {
        const string Walls = @"
level name=L1 elevation=0
wall name=W1 level=L1 box=0,0,0,10,1,10
wall name=W2 level=L1 box=0,5,0,10,6,10
wall name=W3 level=L1 box=0,10,0,10,11,10
wall name=W4 level=L1 box=0,15,0,10,16,10
";

        [Fact]
        public void TheReadmeExampleModelGivesEachToolItsWork()
        {
            using (TestSupport t = new TestSupport())
            {
                // Opened through the host directly from the output folder, not copied into the
                // test folder.
                t.Host.OpenModel(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "example-model.txt"));
                // Buttons are pressed in this order, each printing its own summary line.
                foreach (string button in new[] { "Unpin All", "Uncut All", "Unjoin All", "Ungroup All" })
                    t.Host.Press(button);
                Assert.Contains("Unpin: Unpinned 2 elements.", t.Output);
                Assert.Contains("Uncut: Uncut 1 element pairs.", t.Output);
                Assert.Contains("Unjoin: Unjoined 1 element pairs.", t.Output);
                Assert.Contains("Ungroup: Ungrouped 2 elements.", t.Output);
            }
        }

        [Fact]
        public void UncutAllRemovesEveryCutAndCountsThePairs()
        {
            using (TestSupport t = new TestSupport())
            {
                // Two cut lines give two pairs; afterwards no wall is cut by a solid.
                t.OpenModel(Walls + "cut W1 W2\ncut W3 W4\n");
                t.Host.Press("Uncut All");
                Assert.Contains("Uncut: Uncut 2 element pairs.", t.Output);
                Assert.All(new[] { "W1", "W2", "W3", "W4" }, n => Assert.Empty(SolidSolidCutUtils.GetSolidsBeingCut(t.Named(n))));
            }
        }

        [Fact]
        public void UnjoinAllRemovesEveryJoinAndCountsThePairs()
        {
            using (TestSupport t = new TestSupport())
            {
                // Two join lines give two pairs, and no wall is joined to anything afterwards.
                t.OpenModel(Walls + "join W1 W2\njoin W3 W4\n");
                t.Host.Press("Unjoin All");
                Assert.Contains("Unjoin: Unjoined 2 element pairs.", t.Output);
                Assert.All(new[] { "W1", "W2", "W3", "W4" }, n => Assert.Empty(JoinGeometryUtils.GetJoinedElements(t.Doc, t.Named(n))));
            }
        }

        [Fact]
        public void UngroupAllUngroupsNestedGroupsAndKeepsTheMembers()
        {
            using (TestSupport t = new TestSupport())
            {
                // The outer group holds W3 and the inner group; ungrouping it deletes it, which must
                // not undo the rest. Members counted: W3 and Inner, then W1 and W2.
                t.OpenModel(Walls + "group name=Inner members=W1,W2\ngroup name=Outer members=W3,Inner\n");
                t.Host.Press("Ungroup All");
                // Four members: W3 and Inner from Outer, then W1 and W2 from Inner; W4 is in no
                // group.
                Assert.Contains("Ungroup: Ungrouped 4 elements.", t.Output);
                Assert.Empty(new FilteredElementCollector(t.Doc).OfClass(typeof(Group)).ToElements());
                // Every wall's GroupId is invalid afterwards, W1 and W2 included.
                Assert.All(new[] { "W1", "W2", "W3", "W4" }, n => Assert.Equal(ElementId.InvalidElementId, t.Named(n).GroupId));
            }
        }
    }
}
