using Xunit;

namespace Talrinix.Tests
{
    /// <summary>
    /// Loads and single rebar through the Export job (ribbon, dialog, scene file): the values the
    /// export converts and places.
    /// </summary>
    public class LoadAndRebarExportTests
    {
        const string Loads = @"
level name=L1 elevation=0
loadcase name=Dead
loadcase name=Live
pointload name=P1 case=Dead at=1,2,3 force=0,0,-5000 moment=1000,0,-2000
lineload name=LL1 case=Live start=0,0,0 end=10,0,0 force1=0,0,-2000 force2=0,0,-4000 moment1=0,500,0
areaload name=A1 case=Dead loop=0,0,0;10,0,0;10,10,0;0,10,0 refs=0,0,0;10,0,0 force1=0,0,-1000 force2=0,0,-3000 force3=0,0,-2000
";

        [Fact]
        public void PointLoadMomentIsExportedInNewtonMetres()
        {
            using (TestSupport t = new TestSupport())
            {
                string scene = ExportTests.Export(t, Loads, null);
                // 1 kN*m about x and -2 kN*m about z, in N*m; the force in N.
                Assert.Contains("load case=\"Dead\" case_id=", ExportTests.Block(scene, "P1"));
                Assert.Contains("point_load point=1,2,3 force=0,0,-5000 moment=1000,0,-2000\n", ExportTests.Block(scene, "P1"));
                // The line load's ends: force per metre and moment per metre.
                Assert.Contains("line_load p0=0,0,0 f0=0,0,-2000 m0=0,500,0 p1=10,0,0 f1=0,0,-4000 m1=0,0,0\n", ExportTests.Block(scene, "LL1"));
            }
        }

        [Fact]
        public void AreaLoadWithTwoReferencePointsTakesTheLongestOfItsForces()
        {
            using (TestSupport t = new TestSupport())
            {
                string area = ExportTests.Block(ExportTests.Export(t, Loads, null), "A1");
                // Two reference points: ForceVector1 and ForceVector2 are theirs; ForceVector2 is
                // the longer, in N/m^2. The boundary is the loop, closed.
                Assert.Contains("uniform_area_load force=0,0,-3000 moment=0,0,0\n", area);
                Assert.Contains("points role=area_load_boundary count=5\n  p 0 0 0\n  p 10 0 0\n  p 10 10 0\n  p 0 10 0\n  p 0 0 0\n", area);
            }
        }

        [Fact]
        public void RebarPositionsAndAreaLoadPointsAreMovedIntoTheSurveyFrame()
        {
            using (TestSupport t = new TestSupport())
            {
                string scene = ExportTests.Export(t, @"
project survey=100,200,0 northangle=90
level name=L1 elevation=0
rebar name=R1 type=T12 diameter=0.04 curve=0,0,0;10,0,0;10,0,5 positions=3 spacing=0,1,0
loadcase name=Dead
areaload name=A3 case=Dead loop=0,0,0;10,0,0;10,10,0 refs=0,0,0;10,0,0;10,10,0 force1=0,0,-1000 force2=0,0,-2000 force3=0,0,-3000
", s => s.ConsiderSurveyPointAndTrueNorth = true);
                // Three reference points: a non-uniform load, its points moved as its boundary is.
                Assert.Contains("nonuniform_area_load p0=-200,100,0 f0=0,0,-1000 m0=0,0,0 p1=-200,90,0 f1=0,0,-2000 m1=0,0,0 p2=-190,90,0 ", ExportTests.Block(scene, "A3"));
                string rebar = ExportTests.Block(scene, "R1");
                Assert.Contains(" type=Rebar\n", rebar);
                // The survey frame: x' = y - 200, y' = 100 - x. Bar i lies at y = i before it.
                for (int i = 0; i < 3; i++)
                {
                    int x = i - 200;
                    Assert.Contains("path diameter=0.04 thickness=0 points=3\n  p " + x + " 100 0\n  p " + x + " 90 0\n  p " + x + " 90 5\n", rebar);
                }
            }
        }
    }
}
