// Stand-in for Revit's API, written for this project (not Autodesk code): the small namespaces
// Autodesk.Revit.DB.Events, .Visual, .PointClouds, .Architecture and .Analysis. Abstract classes:
// nothing here makes one (see DB.Elements.cs); point cloud filters and point collections do work.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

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
    // A point passes when it is on the normal's side of every plane (or on the plane).
    public class PointCloudFilter
    {
        internal List<Plane> planes;
        internal bool Passes(XYZ p) => planes.All(plane => (p - plane.Origin).DotProduct(plane.Normal) >= 0);
    }
    public static class PointCloudFilterFactory
    {
        public static PointCloudFilter CreateMultiPlaneFilter(IList<Plane> planes) => new PointCloudFilter { planes = planes.ToList() };
    }
    public class PointCollection : IEnumerable<CloudPoint>
    {
        readonly List<CloudPoint> points;
        internal PointCollection(List<CloudPoint> points) { this.points = points; }
        public int Count => points.Count;
        public IEnumerator<CloudPoint> GetEnumerator() => points.GetEnumerator();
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
