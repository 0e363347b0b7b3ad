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
        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double this[int i] => i == 0 ? X : i == 1 ? Y : Z;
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
        public bool IsZeroLength() => GetLength() < 1e-9;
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
        public UV() { }
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; }
        public double V { get; }
    }

    public class Transform
    {
        public Transform(Transform source) { Origin = source.Origin; BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ; }
        internal Transform(XYZ origin, XYZ bx, XYZ by, XYZ bz) { Origin = origin; BasisX = bx; BasisY = by; BasisZ = bz; }
        public static Transform Identity => new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);
        public static Transform CreateTranslation(XYZ v) => new Transform(v, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);
        public static Transform CreateRotation(XYZ axis, double angle) => CreateRotationAtPoint(axis, angle, XYZ.Zero);
        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            XYZ k = axis.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle);
            XYZ Rot(XYZ v) => v * c + k.CrossProduct(v) * s + k * (k.DotProduct(v) * (1 - c));
            var r = new Transform(XYZ.Zero, Rot(XYZ.BasisX), Rot(XYZ.BasisY), Rot(XYZ.BasisZ));
            r.Origin = origin - r.OfVector(origin);
            return r;
        }
        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }
        public double Scale => BasisX.GetLength();
        public double Determinant => BasisX.DotProduct(BasisY.CrossProduct(BasisZ));
        public bool HasReflection => Determinant < 0;
        public bool IsIdentity => Origin.IsAlmostEqualTo(XYZ.Zero) && BasisX.IsAlmostEqualTo(XYZ.BasisX) && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ);
        public bool IsTranslation => BasisX.IsAlmostEqualTo(XYZ.BasisX) && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ);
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
        public bool Enabled { get; set; } = true;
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

    public class Point : GeometryObject
    {
        Point(XYZ p) { Coord = p; }
        public static Point Create(XYZ coord) => new Point(coord);
        public XYZ Coord { get; }
        internal override GeometryObject Transformed(Transform t) => new Point(t.OfPoint(Coord));
        internal override IEnumerable<XYZ> Points() => new[] { Coord };
    }

    public abstract class Curve : GeometryObject
    {
        public abstract XYZ GetEndPoint(int index);
        public abstract IList<XYZ> Tessellate();
        public abstract Curve CreateTransformed(Transform transform);
        public virtual bool IsBound => true;
        public virtual bool IsCyclic => false;
        public virtual double GetEndParameter(int index) => index;
        public void SetGraphicsStyleId(ElementId id) => GraphicsStyleId = id;
        public double Length { get { var p = Tessellate(); double l = 0; for (int i = 1; i < p.Count; i++) l += p[i].DistanceTo(p[i - 1]); return l; } }
        internal override GeometryObject Transformed(Transform t) => CreateTransformed(t);
        internal override IEnumerable<XYZ> Points() => Tessellate();
    }

    public class Line : Curve
    {
        XYZ p0, p1;
        bool bound;
        Line(XYZ a, XYZ b, bool isBound) { p0 = a; p1 = b; bound = isBound; }
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2) => new Line(endpoint1, endpoint2, true);
        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, origin + direction.Normalize(), false);
        public XYZ Origin => p0;
        public XYZ Direction => (p1 - p0).Normalize();
        public override bool IsBound => bound;
        public void MakeBound(double startParameter, double endParameter)
        {
            XYZ o = p0, d = Direction;
            p0 = o + d * startParameter; p1 = o + d * endParameter; bound = true;
        }
        public override XYZ GetEndPoint(int index) => index == 0 ? p0 : p1;
        public override IList<XYZ> Tessellate() => new List<XYZ> { p0, p1 };
        public override Curve CreateTransformed(Transform t) => new Line(t.OfPoint(p0), t.OfPoint(p1), bound);
    }

    public class Arc : Curve
    {
        Arc(XYZ center, double radius, double start, double end, XYZ xAxis, XYZ yAxis)
        { Center = center; Radius = radius; s = start; e = end; XDirection = xAxis.Normalize(); YDirection = yAxis.Normalize(); }
        readonly double s, e;
        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis) => new Arc(center, radius, startAngle, endAngle, xAxis, yAxis);
        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle) => new Arc(plane.Origin, radius, startAngle, endAngle, plane.XVec, plane.YVec);
        public XYZ Center { get; }
        public double Radius { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);
        public override double GetEndParameter(int index) => index == 0 ? s : e;
        public override bool IsBound => Math.Abs(e - s) < 2 * Math.PI - 1e-9;
        public override bool IsCyclic => true;
        XYZ At(double t) => Center + XDirection * (Radius * Math.Cos(t)) + YDirection * (Radius * Math.Sin(t));
        public override XYZ GetEndPoint(int index) => At(index == 0 ? s : e);
        public override IList<XYZ> Tessellate()
        {
            int n = Math.Max(2, (int)Math.Ceiling(Math.Abs(e - s) / (Math.PI / 16)));
            return Enumerable.Range(0, n + 1).Select(i => At(s + (e - s) * i / n)).ToList();
        }
        public override Curve CreateTransformed(Transform t) => new Arc(t.OfPoint(Center), Radius * t.Scale, s, e, t.OfVector(XDirection), t.OfVector(YDirection));
    }

    public class Ellipse : Curve
    {
        readonly double s, e;
        Ellipse(XYZ center, double rx, double ry, XYZ xAxis, XYZ yAxis, double start, double end)
        { Center = center; RadiusX = rx; RadiusY = ry; XDirection = xAxis.Normalize(); YDirection = yAxis.Normalize(); s = start; e = end; }
        public static Curve CreateCurve(XYZ center, double xRadius, double yRadius, XYZ xAxis, XYZ yAxis, double startParameter, double endParameter) =>
            new Ellipse(center, xRadius, yRadius, xAxis, yAxis, startParameter, endParameter);
        public XYZ Center { get; }
        public double RadiusX { get; }
        public double RadiusY { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);
        public override bool IsBound => Math.Abs(e - s) < 2 * Math.PI - 1e-9;
        public override bool IsCyclic => true;
        public override double GetEndParameter(int index) => index == 0 ? s : e;
        XYZ At(double t) => Center + XDirection * (RadiusX * Math.Cos(t)) + YDirection * (RadiusY * Math.Sin(t));
        public override XYZ GetEndPoint(int index) => At(index == 0 ? s : e);
        public override IList<XYZ> Tessellate()
        {
            int n = Math.Max(2, (int)Math.Ceiling(Math.Abs(e - s) / (Math.PI / 16)));
            return Enumerable.Range(0, n + 1).Select(i => At(s + (e - s) * i / n)).ToList();
        }
        public override Curve CreateTransformed(Transform t) => new Ellipse(t.OfPoint(Center), RadiusX * t.Scale, RadiusY * t.Scale, t.OfVector(XDirection), t.OfVector(YDirection), s, e);
    }

    // Spline through its control points (tessellated as the control polygon).
    public class NurbSpline : Curve
    {
        readonly List<XYZ> points;
        readonly List<double> weights, knots;
        NurbSpline(List<XYZ> p, List<double> w, List<double> k, int degree) { points = p; weights = w; knots = k; Degree = degree; }
        public static NurbSpline CreateCurve(IList<XYZ> controlPoints, IList<double> weights)
        {
            int degree = Math.Min(3, controlPoints.Count - 1), n = controlPoints.Count;
            var knots = Enumerable.Range(0, n + degree + 1).Select(i => (double)Math.Max(0, Math.Min(n - degree, i - degree))).ToList();
            return new NurbSpline(controlPoints.ToList(), weights.ToList(), knots, degree);
        }
        public int Degree { get; }
        public bool isClosed => points.Count > 2 && points[0].IsAlmostEqualTo(points[points.Count - 1]);
        public bool isRational => weights.Distinct().Count() > 1;
        public IList<XYZ> CtrlPoints => points.ToList();
        public DoubleArray Weights => DoubleArray.Of(weights);
        public DoubleArray Knots => DoubleArray.Of(knots);
        public override XYZ GetEndPoint(int index) => index == 0 ? points[0] : points[points.Count - 1];
        public override IList<XYZ> Tessellate() => points.ToList();
        public override Curve CreateTransformed(Transform t) => new NurbSpline(points.Select(t.OfPoint).ToList(), weights, knots, Degree);
    }

    public class HermiteSpline : Curve
    {
        readonly List<XYZ> points, tangents;
        HermiteSpline(List<XYZ> p, List<XYZ> t) { points = p; tangents = t; }
        public static HermiteSpline Create(IList<XYZ> controlPoints, bool periodic)
        {
            var p = controlPoints.ToList();
            var t = p.Select((x, i) => (p[Math.Min(i + 1, p.Count - 1)] - p[Math.Max(i - 1, 0)]) * 0.5).ToList();
            return new HermiteSpline(p, t);
        }
        public IList<XYZ> ControlPoints => points.ToList();
        public IList<XYZ> Tangents => tangents.ToList();
        public override XYZ GetEndPoint(int index) => index == 0 ? points[0] : points[points.Count - 1];
        public override IList<XYZ> Tessellate() => points.ToList();
        public override Curve CreateTransformed(Transform t) => new HermiteSpline(points.Select(t.OfPoint).ToList(), tangents.Select(t.OfVector).ToList());
    }

    public class PolyLine : GeometryObject
    {
        readonly List<XYZ> points;
        PolyLine(List<XYZ> p) { points = p; }
        public static PolyLine Create(IList<XYZ> coordinates) => new PolyLine(coordinates.ToList());
        public int NumberOfCoordinates => points.Count;
        public IList<XYZ> GetCoordinates() => points.ToList();
        internal override GeometryObject Transformed(Transform t) => new PolyLine(points.Select(t.OfPoint).ToList());
        internal override IEnumerable<XYZ> Points() => points;
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        readonly List<Curve> curves = new List<Curve>();
        public static CurveLoop Create(IList<Curve> curves) { var l = new CurveLoop(); l.curves.AddRange(curves); return l; }
        public void Append(Curve curve) => curves.Add(curve);
        public int NumberOfCurves() => curves.Count;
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
        Plane(XYZ origin, XYZ x, XYZ y) { Origin = origin; XVec = x.Normalize(); YVec = y.Normalize(); }
        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            XYZ n = normal.Normalize();
            XYZ x = Math.Abs(n.Z) < 0.9 ? XYZ.BasisZ.CrossProduct(n) : n.CrossProduct(XYZ.BasisX).CrossProduct(n);
            return new Plane(origin, x, n.CrossProduct(x.Normalize()));
        }
        public static Plane CreateByOriginAndBasis(XYZ origin, XYZ basisX, XYZ basisY) => new Plane(origin, basisX, basisY);
        public XYZ Origin { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }
        public XYZ Normal => XVec.CrossProduct(YVec);
    }

    public class Reference
    {
        internal int faceIndex = -1;
        internal Reference(ElementId id, int face) { ElementId = id; faceIndex = face; }
        public Reference(Element element) : this(element.Id, -1) { }
        public ElementId ElementId { get; }
    }

    public class ReferenceArray : IEnumerable
    {
        readonly List<Reference> items = new List<Reference>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(Reference r) => items.Add(r);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Options : IDisposable
    {
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Medium;
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public View View { get; set; }
        public void Dispose() { }
    }

    // Planar face with 3 corners (triangle) or 4 corners (parallelogram), counter-clockwise seen
    // from outside.
    public class Face : GeometryObject
    {
        internal readonly XYZ[] c;
        internal Reference reference;
        internal Face(XYZ[] corners, ElementId materialId) { c = corners; MaterialElementId = materialId ?? ElementId.InvalidElementId; }
        public ElementId MaterialElementId { get; internal set; }
        public Reference Reference => reference;
        internal XYZ Normal => (c[1] - c[0]).CrossProduct(c[c.Length - 1] - c[0]).Normalize();
        public double Area => (c[1] - c[0]).CrossProduct(c[c.Length - 1] - c[0]).GetLength() * (c.Length == 3 ? 0.5 : 1);
        public XYZ ComputeNormal(UV point) => Normal;
        public XYZ Evaluate(UV p) => c[0] + (c[1] - c[0]) * p.U + (c[c.Length - 1] - c[0]) * p.V;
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
        internal override GeometryObject Transformed(Transform t) => Copy(c.Select(t.OfPoint).ToArray());
        internal virtual Face Copy(XYZ[] corners) => new PlanarFace(corners, MaterialElementId) { reference = reference };
        internal override IEnumerable<XYZ> Points() => c;
    }

    public class PlanarFace : Face
    {
        internal PlanarFace(XYZ[] corners, ElementId materialId) : base(corners, materialId) { }
        public XYZ Origin => c[0];
        public XYZ FaceNormal => Normal;
        public XYZ XVector => (c[1] - c[0]).Normalize();
        public XYZ YVector => FaceNormal.CrossProduct(XVector);
    }

    public class Edge : GeometryObject
    {
        readonly Curve curve;
        internal Edge(Curve c) { curve = c; }
        public Curve AsCurve() => curve;
        public IList<XYZ> Tessellate() => curve.Tessellate();
        public double ApproximateLength => curve.Length;
    }

    public class FaceArray : IEnumerable
    {
        readonly List<Face> items = new List<Face>();
        public FaceArray() { }
        internal FaceArray(IEnumerable<Face> faces) { items.AddRange(faces); }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public Face get_Item(int index) => items[index];
        public void Append(Face face) => items.Add(face);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class EdgeArray : IEnumerable
    {
        readonly List<Edge> items;
        internal EdgeArray(List<Edge> edges) { items = edges; }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public Edge get_Item(int index) => items[index];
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
        public EdgeArray Edges
        {
            get
            {
                var seen = new HashSet<string>();
                var edges = new List<Edge>();
                foreach (var f in faces)
                    for (int i = 0; i < f.c.Length; i++)
                    {
                        XYZ p = f.c[i], q = f.c[(i + 1) % f.c.Length];
                        string k1 = p + "|" + q, k2 = q + "|" + p;
                        if (seen.Add(k1) && seen.Add(k2)) edges.Add(new Edge(Line.CreateBound(p, q)));
                    }
                return new EdgeArray(edges);
            }
        }
        public double SurfaceArea => faces.Sum(f => f.Area);
        public double Volume => Math.Abs(faces.Sum(f => f.c[0].DotProduct(f.Normal) * f.Area) / 3);
        public BoundingBoxXYZ GetBoundingBox() => BoundingBoxXYZ.Of(Points());
        internal override GeometryObject Transformed(Transform t) => new Solid(faces.Select(f => (Face)f.Transformed(t)).ToList()) { GraphicsStyleId = GraphicsStyleId };
        internal override IEnumerable<XYZ> Points() => faces.SelectMany(f => f.c);
    }

    public class SolidUtils
    {
        public static Solid CreateTransformed(Solid solid, Transform transform) => (Solid)solid.Transformed(transform);
    }

    public class MeshTriangle
    {
        readonly Mesh m;
        readonly int t;
        internal MeshTriangle(Mesh mesh, int index) { m = mesh; t = index; }
        public uint get_Index(int idx) => (uint)m.idx[3 * t + idx];
        public XYZ get_Vertex(int idx) => m.verts[m.idx[3 * t + idx]];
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
        public bool IsClosed { get; internal set; }
        public Mesh get_Transformed(Transform transform) => new Mesh(verts.Select(transform.OfPoint).ToList(), idx, MaterialElementId) { GraphicsStyleId = GraphicsStyleId, IsClosed = IsClosed };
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
        public GeometryElement GetSymbolGeometry() => new GeometryElement(symbolGeometry.items);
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
        public bool AreObjectsAvailable => objects.Count > 0;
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
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
        public bool IsFaceSetOpen => open != null;
        public void OpenConnectedFaceSet(bool isSolid) { open = new List<TessellatedFace>(); sets.Add((isSolid, open)); }
        public void AddFace(TessellatedFace face) { if (open == null) throw new Exceptions.InvalidOperationException("No face set is open."); open.Add(face); }
        public void CloseConnectedFaceSet() => open = null;
        public void Clear() { sets.Clear(); open = null; result = null; }
        public void Build()
        {
            var objects = new List<GeometryObject>();
            bool anySolid = false, anyMesh = false;
            foreach (var (isSolid, faces) in sets)
            {
                if (faces.Count == 0) continue;
                var tris = faces.SelectMany(f => Enumerable.Range(1, Math.Max(0, f.Loops[0].Count - 2))
                    .Select(i => (new[] { f.Loops[0][0], f.Loops[0][i], f.Loops[0][i + 1] }, f.MaterialId))).ToList();
                if (isSolid && Target != TessellatedShapeBuilderTarget.Mesh)
                {
                    objects.Add(new Solid(tris.Select(t => (Face)new PlanarFace(t.Item1, t.MaterialId)).ToList()) { GraphicsStyleId = GraphicsStyleId });
                    anySolid = true;
                }
                else
                {
                    var verts = tris.SelectMany(t => t.Item1).ToList();
                    objects.Add(new Mesh(verts, Enumerable.Range(0, verts.Count).ToList(), tris[0].MaterialId) { GraphicsStyleId = GraphicsStyleId, IsClosed = isSolid });
                    anyMesh = true;
                }
            }
            result = new TessellatedShapeBuilderResult(objects, anySolid && anyMesh ? TessellatedShapeBuilderOutcome.SolidOrMesh
                : anySolid ? TessellatedShapeBuilderOutcome.Solid : anyMesh ? TessellatedShapeBuilderOutcome.Mesh : TessellatedShapeBuilderOutcome.Nothing);
        }
        public TessellatedShapeBuilderResult GetBuildResult() => result ?? throw new Exceptions.InvalidOperationException("Build has not been called.");
    }
}
