// Stand-in for Revit's API, written for this project (not Autodesk code): the small namespaces
// Autodesk.Revit.DB.Events, .Visual, .PointClouds, .Architecture and .Analysis. Abstract classes:
// nothing here makes one (see DB.Elements.cs).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosingEventArgs : System.EventArgs { }
}

namespace Autodesk.Revit.DB.Visual
{
    public enum AssetPropertyType { APT_Boolean = 2, APT_DoubleArray4d = 9 }
    public abstract class AssetProperty
    {
        public abstract string Name { get; }
        public abstract AssetPropertyType Type { get; }
    }
    public abstract class Asset : AssetProperty
    {
        public abstract int Size { get; }
        public abstract AssetProperty Get(int index);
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
    public abstract class PointCollection : IEnumerable<CloudPoint>
    {
        public abstract int Count { get; }
        public abstract IEnumerator<CloudPoint> GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public abstract class Room : SpatialElement { }   // keeps the namespace, which the add-in's files use
}

namespace Autodesk.Revit.DB.Analysis
{
    public abstract class AnalysisDisplayStyle : Element { }   // keeps the namespace, which the add-in's files use
}
