/*
 * Checks how Utils.GetTalrinixUnitType turns a Revit parameter into a library eUnitType. Doubles
 * that carry a unit map to the matching library unit, integers map to Integer, text maps to Text,
 * and a double with no unit falls back to Double.
 */
using Autodesk.Revit.DB;
using PririRia;
using Xunit;

namespace Talrinix.Tests
{
    /// <summary>
    /// The Utils rule every export of parameters rests on: parameter units.
    /// </summary>
    public class UtilsTests
    {
        [Fact]
        public void ParameterUnitsBecomeTheLibrarysUnitsOrAPlainKind()
        {
            // ModelFile.Parse builds the model straight from text, and each param entry reads
            // name=kind:value:unit, so W1 gets one parameter for each case asserted below.
            Element wall = TestSupport.Named(ModelFile.Parse(@"
level name=L1 elevation=0
wall name=W1 level=L1 box=0,0,0,10,1,12 param:Offset=double:250:Millimeters param:Count=int:3 param:Note=text:x param:Ratio=double:0.5 param:Head=double:5:MillimetersOfMercury param:Stress=double:2:MeganewtonsPerSquareMeter
", "model.txt"), "W1");
            Assert.Equal(TalrinixLibInterface.eUnitType.MillimetersOfMercury, Utils.GetTalrinixUnitType(wall.LookupParameter("Head")));
            // The model unit MeganewtonsPerSquareMeter maps to MegaNewtonsPerMeter2, so the
            // mapping goes from unit to unit rather than copying names.
            Assert.Equal(TalrinixLibInterface.eUnitType.MegaNewtonsPerMeter2, Utils.GetTalrinixUnitType(wall.LookupParameter("Stress")));
            Assert.Equal(TalrinixLibInterface.eUnitType.Millimeters, Utils.GetTalrinixUnitType(wall.LookupParameter("Offset")));
            Assert.Equal(TalrinixLibInterface.eUnitType.Integer, Utils.GetTalrinixUnitType(wall.LookupParameter("Count")));
            Assert.Equal(TalrinixLibInterface.eUnitType.Text, Utils.GetTalrinixUnitType(wall.LookupParameter("Note")));
            // Ratio is a double with no unit, so it takes the plain Double kind.
            Assert.Equal(TalrinixLibInterface.eUnitType.Double, Utils.GetTalrinixUnitType(wall.LookupParameter("Ratio")));
        }
    }
}
