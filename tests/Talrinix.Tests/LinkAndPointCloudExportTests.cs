/*
 * Exports a host model with a placed link, and a point cloud under a survey point, through
 * ExportTests.Export and checks the per-element blocks of the written scene text. The link test
 * runs with IncludeLinkedFiles on and off; the point-cloud test varies PointCloudsExportAll and
 * the maximum count.
 */
using System.IO;

using Xunit;

namespace Talrinix.Tests
{
    /// <summary>
    /// Linked models and point clouds exported through the Export button and its dialog.
    /// </summary>
    public class LinkAndPointCloudExportTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LinkedFilesAreExportedAtTheirPlacementOnlyWhenIncluded(bool include)
        {
            using (TestSupport t = new TestSupport())
            {
                // The linked model is written into the test folder, beside model.txt, so the link
                // line's relative path linked.txt resolves there.
                File.WriteAllText(Path.Combine(t.Folder, "linked.txt"), @"
level name=LL1 elevation=0
wall name=LW1 level=LL1 box=0,0,0,10,1,10
wall name=LW2 level=LL1 box=0,9,0,10,10,10
floor name=LF1 level=LL1 box=0,0,-1,10,10,0
");
                string scene = ExportTests.Export(t, @"
level name=L1 elevation=0
wall name=W1 level=L1 box=0,0,0,20,1,10
link name=LK path=linked.txt at=100,0,0
", s => s.IncludeLinkedFiles = include);

                Assert.Contains(" min=0,0,0 max=20,1,10 ", ExportTests.Block(scene, "W1"));
                Assert.Contains("\ndocument id=", scene);
                if (!include)
                {
                    Assert.Null(ExportTests.Block(scene, "LW1"));
                    Assert.DoesNotContain("name=\"linked.txt\"", scene);
                    return;
                }
                // Link placement at=100,0,0 shifts each linked box by 100 in x: LW1's 0..10
                // becomes 100..110.
                Assert.Contains(" min=100,0,0 max=110,1,10 ", ExportTests.Block(scene, "LW1"));
                Assert.Contains(" min=100,9,0 max=110,10,10 ", ExportTests.Block(scene, "LW2"));
                Assert.Contains(" min=100,0,-1 max=110,10,0 ", ExportTests.Block(scene, "LF1"));
                // The linked file's document record starts at most 30 characters before its name.
                Assert.Contains("document id=", scene.Substring(scene.IndexOf("name=\"linked.txt\"") - 30));
                Assert.Contains("levels bottom=\"LL1\"", ExportTests.Block(scene, "LW1"));
            }
        }

        [Theory]
        [InlineData(true, 100, 10)]
        [InlineData(false, 3, 3)]
        public void PointCloudsExportAllPointsOrAtMostTheMaximumCount(bool all, int maximum, int exported)
        {
            using (TestSupport t = new TestSupport())
            {
                // Placed at 10,20,0 and then, like every element, moved into the survey point's frame.
                string scene = ExportTests.Export(t, @"
project survey=100,200,0
level name=L1 elevation=0
pointcloud name=PC1 at=10,20,0 points=0,0,0,255;1,0,0,255;2,0,0,255;3,0,0,255;4,0,0,255;0,1,0,65280;0,2,0,65280;0,3,0,65280;0,4,0,65280;4,4,4,16711680
", s => { s.PointCloudsExportAll = all; s.PointCloudsMaximumPointCount = maximum; s.ConsiderSurveyPointAndTrueNorth = true; });

                // Ten points are listed; with all set every one is exported, otherwise the count
                // is capped at the maximum, 3.
                string cloud = ExportTests.Block(scene, "PC1");
                Assert.Contains(" type=PointCloud\n", cloud);
                // The min corner is the placement 10,20,0 minus the survey point 100,200,0, the
                // smallest listed point being 0,0,0.
                Assert.Contains("point_cloud points=" + exported + " min=-90,-180,0 ", cloud);
            }
        }
    }
}
