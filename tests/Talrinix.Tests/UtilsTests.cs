using System.Collections.Generic;

using Autodesk.Revit.DB;
using PririRia;
using Xunit;

namespace Talrinix.Tests
{
    /// <summary>
    /// The Utils rules every export rests on: classification, parameter units and meshes.
    /// </summary>
    public class UtilsTests
    {
        const string Model = @"
level name=L1 elevation=0
level name=L2 elevation=12
material name=Concrete color=192,192,192
material name=Steel color=90,90,90
wall name=W1 level=L1 top=L2 material=Concrete box=0,0,0,10,1,12 param:Offset=double:250:Millimeters param:Count=int:3 param:Note=text:x param:Ratio=double:0.5
floor name=F1 level=L1 material=Concrete box=0,0,-1,10,10,0
floor name=F2 type=""Foundation 500"" level=L1 material=Concrete box=20,0,-1,30,10,0 foundation=1
column name=C1 family=""Concrete Column"" type=300x300 level=L1 top=L2 material=Concrete box=0,0,0,1,1,12
beam name=B1 family=""Steel Beam"" type=IPE300 level=L2 material=Steel box=0,0,11,10,1,12
";

        [Fact]
        public void ElementsAreClassifiedByStructuralTypeThenRuntimeType()
        {
            Document doc = ModelFile.Parse(Model, "model.txt");
            Assert.Equal(TalrinixLibInterface.eComponentType.Wall, Utils.ClassifyElement(Named(doc, "W1")));
            Assert.Equal(TalrinixLibInterface.eComponentType.Floor, Utils.ClassifyElement(Named(doc, "F1")));
            Assert.Equal(TalrinixLibInterface.eComponentType.FoundationFloor, Utils.ClassifyElement(Named(doc, "F2")));
            Assert.Equal(TalrinixLibInterface.eComponentType.Column, Utils.ClassifyElement(Named(doc, "C1")));
            Assert.Equal(TalrinixLibInterface.eComponentType.Beam, Utils.ClassifyElement(Named(doc, "B1")));
        }

        [Fact]
        public void ParameterUnitsBecomeTheLibrarysUnitsOrAPlainKind()
        {
            Element wall = Named(ModelFile.Parse(Model, "model.txt"), "W1");
            Assert.Equal(TalrinixLibInterface.eUnitType.Millimeters, Utils.GetTalrinixUnitType(wall.LookupParameter("Offset")));
            Assert.Equal(TalrinixLibInterface.eUnitType.Integer, Utils.GetTalrinixUnitType(wall.LookupParameter("Count")));
            Assert.Equal(TalrinixLibInterface.eUnitType.Text, Utils.GetTalrinixUnitType(wall.LookupParameter("Note")));
            Assert.Equal(TalrinixLibInterface.eUnitType.Double, Utils.GetTalrinixUnitType(wall.LookupParameter("Ratio")));
        }

        [Fact]
        public void MeshesGatherEveryFaceAndSpanTheElementsHeight()
        {
            Document doc = ModelFile.Parse(Model, "model.txt");
            List<TalrinixUtils.TriangleMesh> meshes = new List<TalrinixUtils.TriangleMesh>();
            Assert.True(Utils.GetElementTriangleMeshes(Named(doc, "W1"), new Options(), -1, Transform.Identity, false, true, false, ref meshes));
            Assert.True(Utils.GetElementTriangleMeshes(Named(doc, "B1"), new Options(), -1, Transform.Identity, false, true, false, ref meshes));

            Assert.Equal(2, meshes.Count);
            Assert.False(meshes[0].IsEmpty());
            double zMin = 5, zMax = 5;
            meshes[0].MergeZRange(ref zMin, ref zMax);
            Assert.Equal(0.0, zMin, 9);
            Assert.Equal(12.0, zMax, 9);
            Assert.NotEqual(meshes[0].GetColor(), meshes[1].GetColor());
        }

        static Element Named(Document doc, string name)
        {
            foreach (Element e in new FilteredElementCollector(doc).WhereElementIsNotElementType())
                if (e.Name == name)
                    return e;
            return null;
        }
    }
}
