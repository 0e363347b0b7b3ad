// Stand-in for Revit's API, written for this project (not Autodesk code): the small namespaces
// Autodesk.Revit.DB.Events, .Visual, .PointClouds, .Architecture and .Analysis.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosingEventArgs : System.EventArgs
    {
        internal DocumentClosingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }
}

namespace Autodesk.Revit.DB.Visual
{
    public enum AssetPropertyType { APT_Unknown = 0, APT_Boolean = 2, APT_Enum = 3, APT_Integer = 4, APT_Float = 5, APT_Double = 6, APT_DoubleArray2d = 7, APT_DoubleArray3d = 8, APT_DoubleArray4d = 9, APT_String = 11, APT_Asset = 15 }
    public class AssetProperty
    {
        public string Name { get; internal set; } = "";
        public AssetPropertyType Type { get; internal set; }
    }
    public class AssetPropertyDoubleArray4d : AssetProperty
    {
        public DoubleArray Value { get; } = new DoubleArray();
    }
    public class Asset : AssetProperty
    {
        internal readonly List<AssetProperty> items = new List<AssetProperty>();
        public int Size => items.Count;
        public AssetProperty Get(int index) => items[index];
    }
}

namespace Autodesk.Revit.DB.PointClouds
{
    public struct CloudPoint
    {
        public float X, Y, Z;
        public int Color;
    }
    public class PointCloudFilter { }
    public static class PointCloudFilterFactory
    {
        public static PointCloudFilter CreateMultiPlaneFilter(IList<Plane> planes) => new PointCloudFilter();
    }
    public class PointCollection : IEnumerable<CloudPoint>
    {
        readonly List<CloudPoint> points = new List<CloudPoint>();
        public int Count => points.Count;
        public IEnumerator<CloudPoint> GetEnumerator() => points.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement { }
}

namespace Autodesk.Revit.DB.Analysis
{
    public class AnalysisDisplayStyle : Element { }
}
