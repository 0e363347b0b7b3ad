// Stand-in for Revit's API, written for this project (not Autodesk code): geometry of
// Autodesk.Revit.DB. Points, transforms, curves, and solids made of planar faces (quads or
// triangles) that triangulate into meshes; enough to carry each element's geometry as given to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);
        public XYZ Add(XYZ v) => new XYZ(X + v.X, Y + v.Y, Z + v.Z);
        public XYZ Subtract(XYZ v) => new XYZ(X - v.X, Y - v.Y, Z - v.Z);
        public XYZ Multiply(double s) => new XYZ(X * s, Y * s, Z * s);
        public XYZ Divide(double s) => new XYZ(X / s, Y / s, Z / s);
        public XYZ Negate() => new XYZ(-X, -Y, -Z);
        public double DotProduct(XYZ v) => X * v.X + Y * v.Y + Z * v.Z;
        public XYZ CrossProduct(XYZ v) => new XYZ(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);
        public XYZ Normalize() { double l = GetLength(); return l > 0 ? Divide(l) : Zero; }
        public double DistanceTo(XYZ p) => Subtract(p).GetLength();
        public bool IsAlmostEqualTo(XYZ p) => IsAlmostEqualTo(p, 1e-9);
        public bool IsAlmostEqualTo(XYZ p, double tolerance) => DistanceTo(p) <= tolerance;
        public static XYZ operator +(XYZ a, XYZ b) => a.Add(b);
        public static XYZ operator -(XYZ a, XYZ b) => a.Subtract(b);
        public static XYZ operator -(XYZ a) => a.Negate();
        public static XYZ operator *(XYZ a, double s) => a.Multiply(s);
        public static XYZ operator *(double s, XYZ a) => a.Multiply(s);
        public static XYZ operator /(XYZ a, double s) => a.Divide(s);
        public override string ToString() => FormattableString.Invariant($"({X:0.#########}, {Y:0.#########}, {Z:0.#########})");
    }

    public class UV
    {
        public UV(double u, double v) { }   // a point on a face; planar faces here have one normal everywhere
    }

    public class Transform
    {
        public Transform(Transform source) { Origin = source.Origin; BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ; }
        internal Transform(XYZ origin, XYZ bx, XYZ by, XYZ bz) { Origin = origin; BasisX = bx; BasisY = by; BasisZ = bz; }
        public static Transform Identity => new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);
        public static Transform CreateTranslation(XYZ v) => new Transform(v, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);
        public static Transform CreateRotation(XYZ axis, double angle)
        {
            XYZ k = axis.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle);
            XYZ Rot(XYZ v) => v * c + k.CrossProduct(v) * s + k * (k.DotProduct(v) * (1 - c));
            return new Transform(XYZ.Zero, Rot(XYZ.BasisX), Rot(XYZ.BasisY), Rot(XYZ.BasisZ));
        }
        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }
        public double Scale => BasisX.GetLength();
        public double Determinant => BasisX.DotProduct(BasisY.CrossProduct(BasisZ));
        public bool HasReflection => Determinant < 0;
        public bool IsIdentity => Origin.IsAlmostEqualTo(XYZ.Zero) && BasisX.IsAlmostEqualTo(XYZ.BasisX) && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ);
        public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);
        // (this * right).OfPoint(p) == this.OfPoint(right.OfPoint(p))
        public Transform Multiply(Transform right) => new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));
        public static Transform operator *(Transform left, Transform right) => left.Multiply(right);
        public Transform Inverse
        {
            get
            {
                // Rows of the inverse of the 3x3 basis matrix are the cross products over the determinant.
                double d = Determinant;
                XYZ r0 = BasisY.CrossProduct(BasisZ) / d, r1 = BasisZ.CrossProduct(BasisX) / d, r2 = BasisX.CrossProduct(BasisY) / d;
                var inv = new Transform(XYZ.Zero, new XYZ(r0.X, r1.X, r2.X), new XYZ(r0.Y, r1.Y, r2.Y), new XYZ(r0.Z, r1.Z, r2.Z));
                inv.Origin = -inv.OfVector(Origin);
                return inv;
            }
        }
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
        public Transform Transform { get; set; } = Transform.Identity;
        internal static BoundingBoxXYZ Of(IEnumerable<XYZ> points)
        {
            var p = points.ToList();
            if (p.Count == 0) return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(p.Min(v => v.X), p.Min(v => v.Y), p.Min(v => v.Z)),
                Max = new XYZ(p.Max(v => v.X), p.Max(v => v.Y), p.Max(v => v.Z)),
            };
        }
    }

    public class GeometryObject
    {
        public ElementId GraphicsStyleId { get; internal set; } = ElementId.InvalidElementId;
        internal virtual GeometryObject Transformed(Transform t) => this;
        internal virtual IEnumerable<XYZ> Points() => Enumerable.Empty<XYZ>();
    }

    public abstract class Curve : GeometryObject
    {
        public abstract XYZ GetEndPoint(int index);
        public abstract IList<XYZ> Tessellate();
        public abstract Curve CreateTransformed(Transform transform);
        public bool IsCyclic => false;   // of the curves made here (lines)
        public void SetGraphicsStyleId(ElementId id) => GraphicsStyleId = id;
        internal override GeometryObject Transformed(Transform t) => CreateTransformed(t);
        internal override IEnumerable<XYZ> Points() => Tessellate();
    }

    public class Line : Curve
    {
        XYZ p0, p1;
        Line(XYZ a, XYZ b) { p0 = a; p1 = b; }
        /// <summary>
        /// Revit's Line.CreateBound throws when the two endpoints are closer than its short-curve
        /// tolerance; this stub has no such check. Equal points give a zero-length line whose
        /// Direction is the zero vector, because Normalize returns Zero for a length of 0.
        /// </summary>
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2) => new Line(endpoint1, endpoint2);
        public XYZ Direction => (p1 - p0).Normalize();
        public void MakeBound(double startParameter, double endParameter)
        {
            XYZ o = p0, d = Direction;
            p0 = o + d * startParameter; p1 = o + d * endParameter;
        }
        /// <summary>
        /// Revit throws for an index other than 0 or 1. In this stub, 0 gives the first endpoint
        /// and every other index, negative ones included, gives the second.
        /// </summary>
        public override XYZ GetEndPoint(int index) => index == 0 ? p0 : p1;
        public override IList<XYZ> Tessellate() => new List<XYZ> { p0, p1 };
        public override Curve CreateTransformed(Transform t) => new Line(t.OfPoint(p0), t.OfPoint(p1));
    }

    // Curve kinds the add-in tests for but nothing here makes (Revit makes them with factory
    // methods the add-in does not call): abstract, with the members the add-in reads.
    public abstract class Arc : Curve
    {
        public abstract XYZ Center { get; }
        public abstract double Radius { get; }
        public abstract XYZ XDirection { get; }
        public abstract XYZ YDirection { get; }
        public abstract XYZ Normal { get; }
        public abstract bool IsBound { get; }
        public abstract double GetEndParameter(int index);
    }

    public abstract class Ellipse : Curve
    {
        public abstract XYZ Center { get; }
        public abstract double RadiusX { get; }
        public abstract double RadiusY { get; }
        public abstract XYZ XDirection { get; }
        public abstract XYZ YDirection { get; }
        public abstract bool IsBound { get; }
        public abstract double GetEndParameter(int index);
    }

    public abstract class NurbSpline : Curve
    {
        public abstract int Degree { get; }
        public abstract bool isClosed { get; }
        public abstract IList<XYZ> CtrlPoints { get; }
        public abstract DoubleArray Weights { get; }
        public abstract DoubleArray Knots { get; }
    }

    public abstract class HermiteSpline : Curve
    {
        public abstract IList<XYZ> ControlPoints { get; }
        public abstract IList<XYZ> Tangents { get; }
    }

    public abstract class PolyLine : GeometryObject
    {
        public abstract IList<XYZ> GetCoordinates();
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        readonly List<Curve> curves = new List<Curve>();
        /// <summary>
        /// Revit's CurveLoop.Create and Append throw when the curves do not join end to end. This
        /// stub accepts any curves in any order without checking them.
        /// </summary>
        public static CurveLoop Create(IList<Curve> curves) { var l = new CurveLoop(); l.curves.AddRange(curves); return l; }
        public void Append(Curve curve) => curves.Add(curve);
        public CurveLoopIterator GetCurveLoopIterator() => new CurveLoopIterator(curves);
        public IEnumerator<Curve> GetEnumerator() => GetCurveLoopIterator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CurveLoopIterator : IEnumerator<Curve>
    {
        readonly List<Curve> curves;
        int i = -1;
        internal CurveLoopIterator(List<Curve> c) { curves = c; }
        public Curve Current => curves[i];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++i < curves.Count;
        public void Reset() => i = -1;
        public void Dispose() { }
    }

    public class Plane
    {
        Plane(XYZ origin, XYZ normal) { Origin = origin; Normal = normal.Normalize(); }
        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin) => new Plane(origin, normal);
        public XYZ Origin { get; }
        public XYZ Normal { get; }
    }

    public class Reference
    {
        internal int faceIndex = -1;
        internal Reference(ElementId id, int face) { ElementId = id; faceIndex = face; }
        public ElementId ElementId { get; }
    }

    // Nothing here makes one: only dimensions, which nothing here makes, hold one.
    public abstract class ReferenceArray : IEnumerable
    {
        public abstract IEnumerator GetEnumerator();
    }

    public class Options : IDisposable
    {
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Medium;
        public void Dispose() { }
    }

    // Planar face with 3 corners (triangle) or 4 corners (parallelogram), counter-clockwise seen
    // from outside.
    public class Face : GeometryObject
    {
        internal readonly XYZ[] c;
        internal Reference reference;
        internal Face(XYZ[] corners, ElementId materialId) { c = corners; MaterialElementId = materialId ?? ElementId.InvalidElementId; }
        public ElementId MaterialElementId { get; }
        internal XYZ Normal => (c[1] - c[0]).CrossProduct(c[c.Length - 1] - c[0]).Normalize();
        public double Area => (c[1] - c[0]).CrossProduct(c[c.Length - 1] - c[0]).GetLength() * (c.Length == 3 ? 0.5 : 1);
        public XYZ ComputeNormal(UV point) => Normal;
        public IList<CurveLoop> GetEdgesAsCurveLoops()
        {
            var loop = new CurveLoop();
            for (int i = 0; i < c.Length; i++) loop.Append(Line.CreateBound(c[i], c[(i + 1) % c.Length]));
            return new List<CurveLoop> { loop };
        }
        public Mesh Triangulate() => Triangulate(0);
        // A quad becomes an n x n grid of quads, n = 1 + round(4 * levelOfDetail), two triangles
        // each; a triangle stays one triangle. levelOfDetail is clamped to 0..1.
        public Mesh Triangulate(double levelOfDetail)
        {
            if (c.Length == 3) return new Mesh(c.ToList(), new List<int> { 0, 1, 2 }, MaterialElementId);
            int n = 1 + (int)Math.Round(Math.Max(0, Math.Min(1, levelOfDetail)) * 4);
            XYZ o = c[0], u = c[1] - c[0], v = c[3] - c[0];
            var verts = new List<XYZ>();
            for (int j = 0; j <= n; j++)
                for (int i = 0; i <= n; i++) verts.Add(o + u * ((double)i / n) + v * ((double)j / n));
            var idx = new List<int>();
            for (int j = 0; j < n; j++)
                for (int i = 0; i < n; i++)
                {
                    int a = j * (n + 1) + i, b = a + 1, d = a + n + 1, e = d + 1;
                    idx.AddRange(new[] { a, b, e, a, e, d });
                }
            return new Mesh(verts, idx, MaterialElementId);
        }
        internal override GeometryObject Transformed(Transform t) => new PlanarFace(c.Select(t.OfPoint).ToArray(), MaterialElementId) { reference = reference };
        internal override IEnumerable<XYZ> Points() => c;
    }

    public class PlanarFace : Face
    {
        internal PlanarFace(XYZ[] corners, ElementId materialId) : base(corners, materialId) { }
        public XYZ Origin => c[0];
    }

    public class FaceArray : IEnumerable
    {
        readonly List<Face> items = new List<Face>();
        public FaceArray() { }
        internal FaceArray(IEnumerable<Face> faces) { items.AddRange(faces); }
        public int Size => items.Count;
        public void Append(Face face) => items.Add(face);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Solid : GeometryObject
    {
        internal readonly List<Face> faces;
        internal Solid(List<Face> f) { faces = f; }
        // Axis-aligned box from min to max with six planar faces, all of the given material.
        internal static Solid Box(XYZ a, XYZ b, ElementId materialId, ElementId elementId)
        {
            XYZ P(double x, double y, double z) => new XYZ(x, y, z);
            double x0 = a.X, y0 = a.Y, z0 = a.Z, x1 = b.X, y1 = b.Y, z1 = b.Z;
            var quads = new[]
            {
                new[] { P(x0, y0, z1), P(x1, y0, z1), P(x1, y1, z1), P(x0, y1, z1) }, // top
                new[] { P(x0, y0, z0), P(x0, y1, z0), P(x1, y1, z0), P(x1, y0, z0) }, // bottom
                new[] { P(x0, y0, z0), P(x1, y0, z0), P(x1, y0, z1), P(x0, y0, z1) }, // -Y
                new[] { P(x1, y1, z0), P(x0, y1, z0), P(x0, y1, z1), P(x1, y1, z1) }, // +Y
                new[] { P(x0, y1, z0), P(x0, y0, z0), P(x0, y0, z1), P(x0, y1, z1) }, // -X
                new[] { P(x1, y0, z0), P(x1, y1, z0), P(x1, y1, z1), P(x1, y0, z1) }, // +X
            };
            var f = new List<Face>();
            for (int i = 0; i < 6; i++) f.Add(new PlanarFace(quads[i], materialId) { reference = elementId == null ? null : new Reference(elementId, i) });
            return new Solid(f);
        }
        public FaceArray Faces => new FaceArray(faces);
        internal override GeometryObject Transformed(Transform t) => new Solid(faces.Select(f => (Face)f.Transformed(t)).ToList());
        internal override IEnumerable<XYZ> Points() => faces.SelectMany(f => f.c);
    }

    public class MeshTriangle
    {
        readonly Mesh m;
        readonly int t;
        internal MeshTriangle(Mesh mesh, int index) { m = mesh; t = index; }
        public uint get_Index(int idx) => (uint)m.idx[3 * t + idx];
    }

    public class Mesh : GeometryObject
    {
        internal readonly List<XYZ> verts;
        internal readonly List<int> idx;
        internal Mesh(List<XYZ> vertices, List<int> indices, ElementId materialId) { verts = vertices; idx = indices; MaterialElementId = materialId ?? ElementId.InvalidElementId; }
        public IList<XYZ> Vertices => verts.AsReadOnly();
        public int NumTriangles => idx.Count / 3;
        public MeshTriangle get_Triangle(int idx) => new MeshTriangle(this, idx);
        public ElementId MaterialElementId { get; }
        public Mesh get_Transformed(Transform transform) => new Mesh(verts.Select(transform.OfPoint).ToList(), idx, MaterialElementId);
        internal override GeometryObject Transformed(Transform t) => get_Transformed(t);
        internal override IEnumerable<XYZ> Points() => verts;
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        internal readonly List<GeometryObject> items;
        internal GeometryElement(IEnumerable<GeometryObject> objects) { items = objects.ToList(); }
        public GeometryElement GetTransformed(Transform transform) => new GeometryElement(items.Select(o => o.Transformed(transform)));
        public BoundingBoxXYZ GetBoundingBox() => BoundingBoxXYZ.Of(Points());
        public IEnumerator<GeometryObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        internal override GeometryObject Transformed(Transform t) => GetTransformed(t);
        internal override IEnumerable<XYZ> Points() => items.SelectMany(o => o.Points());
    }

    // Instance of symbol geometry (given in the symbol's coordinates) placed by Transform.
    public class GeometryInstance : GeometryObject
    {
        readonly GeometryElement symbolGeometry;
        internal GeometryInstance(GeometryElement symbol, Transform t) { symbolGeometry = symbol; Transform = t; }
        public Transform Transform { get; }
        public GeometryElement GetSymbolGeometry(Transform transform) => symbolGeometry.GetTransformed(transform);
        public GeometryElement GetInstanceGeometry() => symbolGeometry.GetTransformed(Transform);
        public GeometryElement GetInstanceGeometry(Transform transform) => symbolGeometry.GetTransformed(transform.Multiply(Transform));
        internal override GeometryObject Transformed(Transform t) => new GeometryInstance(symbolGeometry, t.Multiply(Transform));
        internal override IEnumerable<XYZ> Points() => GetInstanceGeometry().Points();
    }

    public class TessellatedFace
    {
        public TessellatedFace(IList<XYZ> outerLoopVertices, ElementId materialId) { Loops = new List<IList<XYZ>> { outerLoopVertices.ToList() }; MaterialId = materialId; }
        public TessellatedFace(IList<IList<XYZ>> loopVertices, ElementId materialId) { Loops = loopVertices.ToList(); MaterialId = materialId; }
        internal List<IList<XYZ>> Loops { get; }
        public ElementId MaterialId { get; set; }
    }

    public class TessellatedShapeBuilderResult
    {
        readonly List<GeometryObject> objects;
        internal TessellatedShapeBuilderResult(List<GeometryObject> o, TessellatedShapeBuilderOutcome outcome) { objects = o; Outcome = outcome; }
        public TessellatedShapeBuilderOutcome Outcome { get; }
        public IList<GeometryObject> GetGeometricalObjects() => objects.ToList();
    }

    // Face sets opened as solid become a Solid of triangular faces (unless Target is Mesh); the
    // others become a Mesh. Polygons are fan-triangulated; holes (inner loops) are ignored.
    public class TessellatedShapeBuilder
    {
        readonly List<(bool solid, List<TessellatedFace> faces)> sets = new List<(bool, List<TessellatedFace>)>();
        List<TessellatedFace> open;
        TessellatedShapeBuilderResult result;
        public TessellatedShapeBuilderTarget Target { get; set; } = TessellatedShapeBuilderTarget.Solid;
        public TessellatedShapeBuilderFallback Fallback { get; set; } = TessellatedShapeBuilderFallback.Mesh;
        public void OpenConnectedFaceSet(bool isSolid) { open = new List<TessellatedFace>(); sets.Add((isSolid, open)); }
        public void AddFace(TessellatedFace face) { if (open == null) throw new Exceptions.InvalidOperationException("No face set is open."); open.Add(face); }
        public void CloseConnectedFaceSet() => open = null;
        public void Build()
        {
            var objects = new List<GeometryObject>();
            bool anySolid = false, anyMesh = false;
            foreach (var (isSolid, faces) in sets)
            {
                if (faces.Count == 0) continue;
                var tris = faces.SelectMany(f => Enumerable.Range(1, Math.Max(0, f.Loops[0].Count - 2))
                    .Select(i => (new[] { f.Loops[0][0], f.Loops[0][i], f.Loops[0][i + 1] }, f.MaterialId))).ToList();
                // Revit tries to build a closed solid and, when the faces do not close, falls back
                // to a mesh as Fallback directs. This stub makes a Solid from any set opened as
                // solid, whether or not it is closed, and treats AnyGeometry the same as Solid.
                if (isSolid && Target != TessellatedShapeBuilderTarget.Mesh)
                {
                    objects.Add(new Solid(tris.Select(t => (Face)new PlanarFace(t.Item1, t.MaterialId)).ToList()));
                    anySolid = true;
                }
                else
                {
                    var verts = tris.SelectMany(t => t.Item1).ToList();
                    objects.Add(new Mesh(verts, Enumerable.Range(0, verts.Count).ToList(), tris[0].MaterialId));
                    anyMesh = true;
                }
            }
            result = new TessellatedShapeBuilderResult(objects, anySolid && anyMesh ? TessellatedShapeBuilderOutcome.SolidOrMesh
                : anySolid ? TessellatedShapeBuilderOutcome.Solid : anyMesh ? TessellatedShapeBuilderOutcome.Mesh : TessellatedShapeBuilderOutcome.Nothing);
        }
        public TessellatedShapeBuilderResult GetBuildResult() => result ?? throw new Exceptions.InvalidOperationException("Build has not been called.");
    }
}
