/*
 * Builds one Revit element from an imported component that is read index by index through the
 * library interface. Each geometry gets its own TessellatedShapeBuilder: mesh and extrusion faces
 * go through it, while path segments go straight into the shared shape list. Once every geometry
 * is done, the list goes onto a single DirectShape. The matching parameters are then filled, and
 * the new id is recorded in the caller's group list, which is shared across calls. ToXYZ turns
 * library vectors into XYZ points.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace PririRia
{
    public partial class Utils
    {
        /// <summary>
        /// Rebuilds imported component componentIndex as one DirectShape (generic model) named after
        /// the component: a mesh becomes its triangles, an extrusion its profile loops swept along
        /// the direction by the thickness, a path its polyline drawn in the sketch style. Text and
        /// integer parameters are written into the shape's parameters of the same name. Components
        /// of the same name are gathered in one TempGroup. Returns the number of warnings: an
        /// invalid component, a geometry that gives nothing, or a component that cannot be made.
        /// </summary>
        public static unsafe int CreateImportedComponent(int componentIndex, Document doc, ElementId sketchGraphicsStyleId, string addInId, ref List<TempGroup> groups)
        {
            // Nothing is created for an invalid component, and it counts as exactly one warning.
            if (!TalrinixLibInterface.VLIBGetImportedComponentValid(componentIndex))
            {
                return 1;
            }

            int warningCount = 0;
            List<GeometryObject> shape = new List<GeometryObject>();
            int geometryCount = TalrinixLibInterface.VLIBGetImportedComponentGeometryCount(componentIndex);
            for (int g = 0; g < geometryCount; g++)
            {
                // A fresh builder per geometry means each geometry is built and judged on its own;
                // one that yields nothing does not remove faces from the others.
                TessellatedShapeBuilder builder = new TessellatedShapeBuilder();
                // AnyGeometry accepts a solid or a mesh, and the Mesh fallback lets the builder
                // return a mesh where a solid cannot be formed instead of giving up.
                builder.Target = TessellatedShapeBuilderTarget.AnyGeometry;
                builder.Fallback = TessellatedShapeBuilderFallback.Mesh;
                // Records the list size before this geometry. If the build then yields nothing, a
                // larger list means path lines were added, and no warning is counted.
                int shapeCount = shape.Count;

                switch (TalrinixLibInterface.VLIBGetImportedComponentGeometryType(componentIndex, g))
                {
                    case 0:
                        {
                            TalrinixUtils.VECTOR3D* vertices;
                            uint* indices;
                            int vertexCount, indexCount;
                            if (TalrinixLibInterface.VLIBGetImportedComponentGeometryMesh(componentIndex, g, out vertices, out vertexCount, out indices, out indexCount))
                            {
                                // false: the mesh triangles are not required to close into a
                                // solid.
                                builder.OpenConnectedFaceSet(false);
                                // Indices are read in triples and any leftover is dropped. For
                                // example, indexCount 8 gives triangles at t=0 and t=3, and t=6
                                // stops because 6+2 is not below 8.
                                for (int t = 0; t + 2 < indexCount; t += 3)
                                {
                                    // A triangle whose index points past the vertex array is
                                    // skipped instead of being read out of range.
                                    if (indices[t] < vertexCount && indices[t + 1] < vertexCount && indices[t + 2] < vertexCount)
                                    {
                                        builder.AddFace(new TessellatedFace(new List<XYZ> { ToXYZ(vertices[indices[t]]), ToXYZ(vertices[indices[t + 1]]), ToXYZ(vertices[indices[t + 2]]) }, ElementId.InvalidElementId));
                                    }
                                }
                                builder.CloseConnectedFaceSet();
                            }
                        }
                        break;
                    case 1:
                        {
                            double thickness = TalrinixLibInterface.VLIBGetImportedComponentGeometryThickness(componentIndex, g);
                            TalrinixUtils.VECTOR3D direction;
                            TalrinixLibInterface.VLIBGetImportedComponentGeometryDirection(componentIndex, g, out direction);
                            // The direction is normalised, so only the thickness sets the depth.
                            // For example, direction (0,0,2) with thickness 3 gives an offset of
                            // (0,0,3).
                            XYZ offset = ToXYZ(direction).Normalize() * thickness;

                            // The first loop is the outline and any further loops are holes; the
                            // top face is the bottom face moved by the offset, walked the other way.
                            List<IList<XYZ>> bottom = new List<IList<XYZ>>();
                            List<IList<XYZ>> top = new List<IList<XYZ>>();
                            int loopCount = TalrinixLibInterface.VLIBGetImportedComponentGeometryProfileLoopCount(componentIndex, g);
                            for (int l = 0; l < loopCount; l++)
                            {
                                TalrinixUtils.VECTOR3D* points;
                                int pointCount;
                                TalrinixLibInterface.VLIBGetImportedComponentGeometryProfileLoop(componentIndex, g, l, out points, out pointCount);
                                List<XYZ> loop = new List<XYZ>();
                                for (int p = 0; p < pointCount; p++)
                                {
                                    loop.Add(ToXYZ(points[p]));
                                }
                                // Loops with fewer than three points are left out of both caps and
                                // the sides.
                                if (loop.Count >= 3)
                                {
                                    bottom.Add(loop);
                                    // ConvertAll makes a new list, so reversing it leaves the
                                    // bottom loop in its original order.
                                    List<XYZ> moved = loop.ConvertAll(p => p + offset);
                                    moved.Reverse();
                                    top.Add(moved);
                                }
                            }
                            if (bottom.Count > 0)
                            {
                                // true: the caps and sides are meant to close into a solid.
                                builder.OpenConnectedFaceSet(true);
                                builder.AddFace(new TessellatedFace(bottom, ElementId.InvalidElementId));
                                builder.AddFace(new TessellatedFace(top, ElementId.InvalidElementId));
                                foreach (IList<XYZ> loop in bottom)
                                {
                                    for (int p = 0; p < loop.Count; p++)
                                    {
                                        // The modulo closes the loop: with 4 points, p=3 pairs the
                                        // last point with the first.
                                        XYZ a = loop[p], b = loop[(p + 1) % loop.Count];
                                        // One quad is made per edge of every loop, holes included,
                                        // joining the edge to its copy moved by the offset.
                                        builder.AddFace(new TessellatedFace(new List<XYZ> { a, b, b + offset, a + offset }, ElementId.InvalidElementId));
                                    }
                                }
                                builder.CloseConnectedFaceSet();
                            }
                        }
                        break;
                    case 2:
                        {
                            TalrinixUtils.VECTOR3D* points;
                            int pointCount;
                            TalrinixLibInterface.VLIBGetImportedComponentGeometryPath(componentIndex, g, out points, out pointCount);
                            // A path of n points gives at most n-1 segments, and one point or none
                            // gives no lines.
                            for (int p = 0; p + 1 < pointCount; p++)
                            {
                                XYZ a = ToXYZ(points[p]), b = ToXYZ(points[p + 1]);
                                // Line.CreateBound rejects points that are too close together, so
                                // zero-length steps are skipped.
                                if (!a.IsAlmostEqualTo(b))
                                {
                                    Line line = Line.CreateBound(a, b);
                                    // With a null style id, the line keeps its default style.
                                    if (sketchGraphicsStyleId != null)
                                    {
                                        line.SetGraphicsStyleId(sketchGraphicsStyleId);
                                    }
                                    // Path lines skip the builder, so that geometry's build is
                                    // empty; the shapeCount check keeps this from counting as a
                                    // warning.
                                    shape.Add(line);
                                }
                            }
                        }
                        break;
                }

                builder.Build();
                TessellatedShapeBuilderResult result = builder.GetBuildResult();
                if (result.Outcome != TessellatedShapeBuilderOutcome.Nothing)
                {
                    shape.AddRange(result.GetGeometricalObjects());
                }
                else if (shape.Count == shapeCount)
                {
                    // Counted only when neither the builder nor the path lines added anything for
                    // this geometry.
                    warningCount++;
                }
            }

            // A component without geometry is one warning; failed geometries are counted above.
            if (shape.Count == 0)
            {
                // For example, three geometries that all add nothing return 3, and a component
                // with zero geometries returns 1.
                return geometryCount == 0 ? 1 : warningCount;
            }

            // The name is read once and used both for the element and as the group key.
            string name = TalrinixLibInterface.VLIBGetImportedComponentName(componentIndex);
            try
            {
                // Any exception from here to the grouping adds one warning and skips the remaining
                // steps, including the grouping.
                DirectShape ds = DirectShape.CreateElement(doc, new ElementId(BuiltInCategory.OST_GenericModel));
                ds.ApplicationId = addInId;
                // These two ids tag the shape with the add-in id and the component's own unique
                // id.
                ds.ApplicationDataId = TalrinixLibInterface.VLIBGetImportedComponentUniqueId(componentIndex).AsRevitUniqueIdString();
                ds.SetShape(shape);
                ds.SetName(name);

                int parameterCount = TalrinixLibInterface.VLIBGetImportedComponentParameterCount(componentIndex);
                for (int p = 0; p < parameterCount; p++)
                {
                    // Parameters are matched by name. Missing or read-only ones are skipped
                    // without a warning, and storage types other than text and integer are
                    // ignored.
                    Parameter rp = ds.LookupParameter(TalrinixLibInterface.VLIBGetImportedComponentParameterName(componentIndex, p));
                    if (rp != null && !rp.IsReadOnly)
                    {
                        if (rp.StorageType == StorageType.String)
                        {
                            rp.Set(TalrinixLibInterface.VLIBGetImportedComponentParameterTextValue(componentIndex, p));
                        }
                        else if (rp.StorageType == StorageType.Integer)
                        {
                            rp.Set(TalrinixLibInterface.VLIBGetImportedComponentParameterIntegerValue(componentIndex, p));
                        }
                    }
                }

                // Names are compared exactly, so components with the same name, including across
                // calls with the same list, end up in one group.
                TempGroup group = groups.Find(tg => tg.name == name);
                if (group == null)
                {
                    group = new TempGroup();
                    group.name = name;
                    groups.Add(group);
                }
                // The id is added only after the shape, name and parameters succeed, so a
                // component that throws is never grouped.
                group.elementIds.Add(ds.Id);
            }
            catch
            {
                warningCount++;
            }
            return warningCount;
        }

        static XYZ ToXYZ(TalrinixUtils.VECTOR3D v)
        {
            // The coordinates are copied as they are, with no unit conversion.
            return new XYZ(v.x, v.y, v.z);
        }
    }
}
