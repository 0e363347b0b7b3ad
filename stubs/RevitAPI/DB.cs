// Stand-in for Revit's API, written for this project (not Autodesk code): the document model of
// Autodesk.Revit.DB. A Document holds its elements in a table keyed by id; transactions snapshot
// that table and each element's fields, so RollBack restores them. Collectors, parameters,
// categories and deletion work on that data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.Exceptions;

namespace Autodesk.Revit.DB
{
    public class ElementId : IEquatable<ElementId>, IComparable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        public ElementId(BuiltInCategory id) : this((int)id) { }
        public int IntegerValue { get; }
        public static ElementId InvalidElementId => new ElementId(-1);
        public bool Equals(ElementId other) => !(other is null) && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public int CompareTo(ElementId other) => IntegerValue.CompareTo(other.IntegerValue);
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
        public override string ToString() => IntegerValue.ToString();
    }

    public class WorksetId : IEquatable<WorksetId>
    {
        public WorksetId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public bool Equals(WorksetId other) => !(other is null) && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as WorksetId);
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString();
    }

    public class Element
    {
        internal Document doc;
        internal int id = -1, groupId = -1, typeId = -1, levelId = -1, materialId = -1, designOptionId = -1;
        internal string uniqueId = "", name;
        internal bool pinned, pinLocked, deleted;
        internal Category category;
        internal List<Parameter> parameters = new List<Parameter>();
        internal Location location;
        internal XYZ boxMin, boxMax;           // geometry as given: a box (local coordinates if instTransform is set)
        internal Transform instTransform;      // family instances placed with a transform
        internal List<GeometryObject> shape;   // geometry given as objects (DirectShape)
        internal List<(int, XYZ)> nested = new List<(int, XYZ)>();   // nested family types (symbol id, offset)

        internal Element() { }
        // A deleted element (or one whose creation was rolled back) throws on use, as in Revit.
        internal void Valid()
        {
            if (deleted) throw new InvalidObjectException("The referenced object is not valid, possibly because it has been deleted from the database, or its creation was undone.");
        }
        public Document Document => doc;
        public ElementId Id { get { Valid(); return new ElementId(id); } }
        public string UniqueId { get { Valid(); return uniqueId; } }
        public bool IsValidObject => !deleted && doc != null;
        // An element without a name of its own shows its type's name, as Revit instances do.
        public virtual string Name
        {
            get { Valid(); return name ?? (doc?.GetElement(new ElementId(typeId))?.Name ?? ""); }
            set { Modify(); name = value; }
        }
        public Category Category { get { Valid(); return category; } }
        public ElementId GroupId { get { Valid(); return new ElementId(groupId); } }
        public ElementId LevelId { get { Valid(); return new ElementId(levelId); } }
        public Location Location { get { Valid(); return location; } }
        // An element with pinlocked=1 in the model file cannot be unpinned.
        public bool Pinned
        {
            get { Valid(); return pinned; }
            set
            {
                Modify();
                if (pinLocked && !value) throw new Exceptions.InvalidOperationException("The element cannot be unpinned.");
                pinned = value;
            }
        }
        public ParameterSet Parameters { get { Valid(); return new ParameterSet(parameters); } }
        public bool ViewSpecific => false;   // the model file makes no view-specific elements
        public bool CanBeHidden(View view) => !view.IsTemplate;
        /// <summary>
        /// Every element reports workset 0 here, while Revit gives the workset each element belongs
        /// to.
        /// </summary>
        public WorksetId WorksetId => new WorksetId(0);
        public DesignOption DesignOption => doc?.GetElement(new ElementId(designOptionId)) as DesignOption;
        public ElementId GetTypeId() { Valid(); return new ElementId(typeId); }
        public Parameter get_Parameter(BuiltInParameter parameterId) { Valid(); return parameters.FirstOrDefault(p => p.bip == parameterId && parameterId != BuiltInParameter.INVALID); }
        public Parameter LookupParameter(string name) { Valid(); return parameters.FirstOrDefault(p => p.def.Name == name); }
        /// <summary>
        /// This always gives null here, even for links, while Revit gives a reference for elements
        /// that are external files.
        /// </summary>
        public ExternalFileReference GetExternalFileReference() => null;

        internal void Modify() { Valid(); doc?.CheckModifiable(); }
        // Material shown on the element's faces: its first material parameter, else the one given.
        internal ElementId MaterialId => parameters.FirstOrDefault(p => p.ptype == ParameterType.Material && p.eid != -1)?.AsElementId() ?? new ElementId(materialId);

        internal virtual List<GeometryObject> GeometryObjects()
        {
            if (shape != null) return shape.ToList();
            var own = new List<GeometryObject>();
            if (boxMin != null) own.Add(Solid.Box(boxMin, boxMax, MaterialId, instTransform == null ? new ElementId(id) : null));
            foreach (var (symbolId, offset) in nested)
                if (doc?.GetElement(new ElementId(symbolId))?.GeometryObjects() is List<GeometryObject> sg)
                    own.Add(new GeometryInstance(new GeometryElement(sg), Transform.CreateTranslation(offset)));
            if (own.Count == 0) return null;
            return instTransform == null ? own : new List<GeometryObject> { new GeometryInstance(new GeometryElement(own), instTransform) };
        }
        /// <summary>
        /// The options are ignored here: detail level, view and reference settings change nothing,
        /// while Revit's geometry depends on them.
        /// </summary>
        public GeometryElement get_Geometry(Options options)
        {
            Valid();
            var g = GeometryObjects();
            return g == null ? null : new GeometryElement(g);
        }
        /// <summary>
        /// The view is ignored here, so the box always comes from the model geometry, while Revit
        /// may give a box for that view.
        /// </summary>
        public virtual BoundingBoxXYZ get_BoundingBox(View view) => get_Geometry(null) is GeometryElement g ? g.GetBoundingBox() : null;
        public GeometryObject GetGeometryObjectFromReference(Reference reference)
        {
            if (reference == null || reference.ElementId.IntegerValue != id) return null;
            var solid = GeometryObjects()?.OfType<Solid>().FirstOrDefault();
            if (reference.faceIndex < 0 || solid == null) return null;
            return reference.faceIndex < solid.faces.Count ? solid.faces[reference.faceIndex] : null;
        }

        // State kept by transactions: every instance field, with collections copied.
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static List<FieldInfo> Fields(Type t)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(t, out var list)) return list;
                list = new List<FieldInfo>();
                for (Type x = t; x != null && x != typeof(object); x = x.BaseType)
                    list.AddRange(x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                return fieldCache[t] = list;
            }
        }
        void CopyCollections()
        {
            foreach (var f in Fields(GetType()))
            {
                object v = f.GetValue(this);
                if (v is List<Parameter> lp) f.SetValue(this, lp.ConvertAll(p => p.Copy(this)));
                else if (v is ICollection && v.GetType().IsGenericType) f.SetValue(this, Activator.CreateInstance(v.GetType(), v));
            }
        }
        internal Element SaveState() { var c = (Element)MemberwiseClone(); c.CopyCollections(); return c; }
        internal void LoadState(Element saved) { foreach (var f in Fields(GetType())) f.SetValue(this, f.GetValue(saved)); CopyCollections(); }
    }

    public class Document
    {
        internal SortedDictionary<int, Element> elements = new SortedDictionary<int, Element>();
        internal HashSet<(int, int)> joins = new HashSet<(int, int)>();   // (smaller id, larger id)
        internal HashSet<(int, int)> cuts = new HashSet<(int, int)>();    // (cutting id, cut id)
        internal int nextId = 1, activeViewId = -1;
        internal bool loading;                                            // model file being read: no transaction needed
        internal List<int> selection = new List<int>();                   // UIDocument.Selection
        internal Guid guid;                                               // from the file name (ModelFile)
        internal Transaction openTransaction;
        internal readonly List<TransactionGroup> openGroups = new List<TransactionGroup>();   // innermost last
        readonly Units units = new Units();

        internal Document(string pathName)
        {
            PathName = pathName ?? "";
            Create = new Creation.Document(this);
        }
        public string PathName { get; }
        public bool IsModifiable => openTransaction != null || loading;
        public Settings Settings { get; } = new Settings();
        public Creation.Document Create { get; }
        public View ActiveView => GetElement(new ElementId(activeViewId)) as View;
        public ProjectInfo ProjectInformation => elements.Values.OfType<ProjectInfo>().FirstOrDefault();
        public ProjectLocation ActiveProjectLocation => elements.Values.OfType<ProjectLocation>().FirstOrDefault();
        public Units GetUnits() => units;
        public WorksetTable GetWorksetTable() => new WorksetTable();
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing { add { } remove { } }   // never raised: nothing closes a document
        /// <summary>
        /// This does nothing here, while Revit updates the model's derived data after changes.
        /// </summary>
        public void Regenerate() { }

        public Element GetElement(ElementId id) => id != null && elements.TryGetValue(id.IntegerValue, out var e) ? e : null;
        public Element GetElement(string uniqueId) => elements.Values.FirstOrDefault(e => string.Equals(e.uniqueId, uniqueId, StringComparison.OrdinalIgnoreCase));
        public Element GetElement(Reference reference) => reference == null ? null : GetElement(reference.ElementId);

        public ICollection<ElementId> Delete(ElementId elementId) => Delete(new List<ElementId> { elementId });
        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            CheckModifiable();
            var deleted = new List<ElementId>();
            foreach (var id in elementIds)
            {
                if (!elements.ContainsKey(id.IntegerValue) && !deleted.Contains(id))
                    throw new Exceptions.ArgumentException("The element " + id + " does not exist in the document.");
                DeleteRec(id.IntegerValue, deleted);
            }
            return deleted;
        }
        // Deleting an element deletes what depends on it: a family's types, a type's instances,
        // a group's members.
        void DeleteRec(int id, List<ElementId> deleted)
        {
            if (!elements.TryGetValue(id, out var e)) return;
            elements.Remove(id);
            e.deleted = true;
            deleted.Add(new ElementId(id));
            joins.RemoveWhere(p => p.Item1 == id || p.Item2 == id);
            cuts.RemoveWhere(p => p.Item1 == id || p.Item2 == id);
            // Only type, group and family links are followed here, so a hosted element such as a
            // door in a deleted wall stays, while Revit deletes it too.
            foreach (var d in elements.Values.Where(x => x.typeId == id || x.groupId == id || (x is FamilySymbol fs && fs.familyId == id)).Select(x => x.id).ToList())
                DeleteRec(d, deleted);
        }

        public bool LoadFamily(string filename, out Family family)
        {
            CheckModifiable();
            family = ModelFile.LoadFamily(this, filename);
            return family != null;
        }

        internal void CheckModifiable()
        {
            if (!IsModifiable)
                throw new ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
        }

        internal T Add<T>(T e, BuiltInCategory category = BuiltInCategory.INVALID) where T : Element
        {
            CheckModifiable();
            e.doc = this;
            e.id = nextId++;
            e.uniqueId = guid.ToString() + "-" + e.id.ToString("x8");
            if (category != BuiltInCategory.INVALID) e.category = Settings.Categories.get_Item(category);
            elements[e.id] = e;
            return e;
        }

        internal class State
        {
            internal SortedDictionary<int, Element> table;
            internal Dictionary<int, Element> saved;
            internal HashSet<(int, int)> joins, cuts;
            internal int nextId;
        }
        internal State Save() => new State
        {
            table = new SortedDictionary<int, Element>(elements),
            saved = elements.ToDictionary(p => p.Key, p => p.Value.SaveState()),
            joins = new HashSet<(int, int)>(joins),
            cuts = new HashSet<(int, int)>(cuts),
            nextId = nextId,
        };
        internal void Restore(State s)
        {
            foreach (var e in elements.Values) if (!s.table.ContainsKey(e.id)) e.deleted = true;
            foreach (var p in s.table) p.Value.LoadState(s.saved[p.Key]);
            elements = new SortedDictionary<int, Element>(s.table);
            joins = new HashSet<(int, int)>(s.joins);
            cuts = new HashSet<(int, int)>(s.cuts);
            nextId = s.nextId;
        }
    }

    public class Transaction : IDisposable
    {
        readonly Document doc;
        TransactionStatus status = TransactionStatus.Uninitialized;
        Document.State saved;
        public Transaction(Document document) { doc = document; }
        /// <summary>
        /// The name is dropped here, and Start works without one, while Revit requires a
        /// transaction name.
        /// </summary>
        public Transaction(Document document, string name) : this(document) { }
        public TransactionStatus Start(string transactionName) => Start();
        public TransactionStatus Start()
        {
            if (status == TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has already been started.");
            if (doc.openTransaction != null)
                throw new Exceptions.InvalidOperationException("Starting a new transaction is not permitted. Another transaction already started and has not been completed yet.");
            saved = doc.Save();
            doc.openTransaction = this;
            return status = TransactionStatus.Started;
        }
        public TransactionStatus Commit() { End(); return status = TransactionStatus.Committed; }
        public TransactionStatus RollBack() { End(); doc.Restore(saved); return status = TransactionStatus.RolledBack; }
        void End()
        {
            if (status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            doc.openTransaction = null;
        }
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }
    }

    public class TransactionGroup : IDisposable
    {
        readonly Document doc;
        TransactionStatus status = TransactionStatus.Uninitialized;
        Document.State saved;
        public TransactionGroup(Document document, string name) { doc = document; }
        public TransactionStatus Start()
        {
            if (doc.openTransaction != null) throw new Exceptions.InvalidOperationException("A transaction group cannot be started while a transaction is open.");
            saved = doc.Save();
            doc.openGroups.Add(this);
            return status = TransactionStatus.Started;
        }
        public TransactionStatus Commit() { End(); return status = TransactionStatus.Committed; }
        public TransactionStatus RollBack() { End(); doc.Restore(saved); return status = TransactionStatus.RolledBack; }
        void End()
        {
            if (status != TransactionStatus.Started || doc.openTransaction != null || doc.openGroups.LastOrDefault() != this) throw new Exceptions.InvalidOperationException("The transaction group is not the innermost open one.");
            doc.openGroups.Remove(this);
        }
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }
    }

    public class Settings
    {
        internal Settings() { }
        public Categories Categories { get; } = new Categories();
    }

    public class Categories : IEnumerable
    {
        readonly SortedDictionary<int, Category> map = new SortedDictionary<int, Category>();
        internal Categories()
        {
            foreach (BuiltInCategory c in Enum.GetValues(typeof(BuiltInCategory))) get_Item(c);
        }
        // Known categories are created on first use, with their Revit id, name and type.
        public Category get_Item(BuiltInCategory categoryId)
        {
            int id = (int)categoryId;
            if (map.TryGetValue(id, out var c)) return c;
            if (id > -2000000) return null;
            var info = Category.Info(categoryId);
            c = new Category(id, info.name, info.type);
            map[id] = c;
            if (info.parent != BuiltInCategory.INVALID)
            {
                c.Parent = get_Item(info.parent);
                c.Parent.subs.Add(c);
            }
            return c;
        }
        /// <summary>
        /// This enumerates only top-level categories, with subcategories reached through
        /// SubCategories, as in Revit.
        /// </summary>
        public IEnumerator GetEnumerator() => map.Values.Where(c => c.Parent == null).ToList().GetEnumerator();
    }

    public class Category
    {
        internal readonly List<Category> subs = new List<Category>();
        internal Category(int id, string name, CategoryType type) { Id = new ElementId(id); Name = name; CategoryType = type; }
        public ElementId Id { get; }
        public string Name { get; }
        public CategoryType CategoryType { get; }
        public Category Parent { get; internal set; }
        public CategoryNameMap SubCategories => new CategoryNameMap(subs);
        /// <summary>
        /// Material and LineColor are set here without any transaction check, while Revit requires
        /// an open transaction to change a category.
        /// </summary>
        public Material Material { get; set; }
        /// <summary>
        /// LineColor starts black for every category, while Revit's categories have their own
        /// colors.
        /// </summary>
        public Color LineColor { get; set; } = new Color(0, 0, 0);
        public static Category GetCategory(Document document, ElementId categoryId) => document.Settings.Categories.get_Item((BuiltInCategory)categoryId.IntegerValue);

        internal static (string name, CategoryType type, BuiltInCategory parent) Info(BuiltInCategory c)
        {
            switch (c)
            {
                case BuiltInCategory.OST_Walls: return ("Walls", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_Floors: return ("Floors", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_Roofs: return ("Roofs", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_Ceilings: return ("Ceilings", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_StructuralColumns: return ("Structural Columns", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_StructuralFraming: return ("Structural Framing", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_GenericModel: return ("Generic Models", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_CurtainWallPanels: return ("Curtain Panels", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_Lines: return ("Lines", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_RvtLinks: return ("RVT Links", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_PointClouds: return ("Point Clouds", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_Levels: return ("Levels", CategoryType.Annotation, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_Grids: return ("Grids", CategoryType.Annotation, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_Views: return ("Views", CategoryType.Annotation, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_Materials: return ("Materials", CategoryType.Internal, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_IOSModelGroups: return ("Model Groups", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_SketchLines: return ("<Sketch>", CategoryType.Internal, BuiltInCategory.OST_Lines);
                case BuiltInCategory.OST_LoadCases: return ("Structural Load Cases", CategoryType.AnalyticalModel, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_PointLoads: return ("Point Loads", CategoryType.AnalyticalModel, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_LineLoads: return ("Line Loads", CategoryType.AnalyticalModel, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_AreaLoads: return ("Area Loads", CategoryType.AnalyticalModel, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_Rebar: return ("Structural Rebar", CategoryType.Model, BuiltInCategory.INVALID);
                case BuiltInCategory.OST_WallsStructure: return ("Common Edges", CategoryType.Model, BuiltInCategory.OST_Walls);
                case BuiltInCategory.OST_WallsFinish1: return ("Finish 1 [4]", CategoryType.Model, BuiltInCategory.OST_Walls);
                case BuiltInCategory.OST_WallsFinish2: return ("Finish 2 [5]", CategoryType.Model, BuiltInCategory.OST_Walls);
                case BuiltInCategory.OST_FloorsStructure: return ("Structure [1]", CategoryType.Model, BuiltInCategory.OST_Floors);
                case BuiltInCategory.OST_FloorsFinish1: return ("Finish 1 [4]", CategoryType.Model, BuiltInCategory.OST_Floors);
                case BuiltInCategory.OST_FloorsFinish2: return ("Finish 2 [5]", CategoryType.Model, BuiltInCategory.OST_Floors);
                case BuiltInCategory.OST_RoofsStructure: return ("Structure [1]", CategoryType.Model, BuiltInCategory.OST_Roofs);
                case BuiltInCategory.OST_RoofsFinish1: return ("Finish 1 [4]", CategoryType.Model, BuiltInCategory.OST_Roofs);
                case BuiltInCategory.OST_RoofsFinish2: return ("Finish 2 [5]", CategoryType.Model, BuiltInCategory.OST_Roofs);
                case BuiltInCategory.OST_CeilingsStructure: return ("Structure [1]", CategoryType.Model, BuiltInCategory.OST_Ceilings);
                case BuiltInCategory.OST_CeilingsFinish1: return ("Finish 1 [4]", CategoryType.Model, BuiltInCategory.OST_Ceilings);
                case BuiltInCategory.OST_CeilingsFinish2: return ("Finish 2 [5]", CategoryType.Model, BuiltInCategory.OST_Ceilings);
                // Categories not listed get "Category" plus their number as a name, not Revit's
                // name for them, and all are Model categories with no parent.
                default: return ("Category " + (int)c, CategoryType.Model, BuiltInCategory.INVALID);
            }
        }
    }

    public class CategoryNameMap : IEnumerable
    {
        readonly List<Category> items;
        internal CategoryNameMap(List<Category> c) { items = c.ToList(); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Definition
    {
        internal Definition(string name, BuiltInParameterGroup group, ParameterType type) { Name = name; ParameterGroup = group; ParameterType = type; }
        public string Name { get; }
        public BuiltInParameterGroup ParameterGroup { get; }
        public ParameterType ParameterType { get; }
    }

    public class InternalDefinition : Definition
    {
        internal InternalDefinition(string name, BuiltInParameterGroup group, ParameterType type, BuiltInParameter bip) : base(name, group, type) { BuiltInParameter = bip; }
        public BuiltInParameter BuiltInParameter { get; }
    }

    public class Parameter
    {
        internal Element owner;
        internal InternalDefinition def;
        internal BuiltInParameter bip => def.BuiltInParameter;
        internal ParameterType ptype => def.ParameterType;
        internal StorageType storage;
        internal double dv;
        internal int iv, eid = -1;
        internal string sv;
        internal bool readOnly;
        internal ForgeTypeId unit;   // unit the value is shown in (doubles) ...
        internal ForgeTypeId spec;   // ... or, when set, the project's unit for this spec
        ForgeTypeId Unit => spec != null && owner?.doc != null ? owner.doc.GetUnits().GetFormatOptions(spec).GetUnitTypeId() : unit;

        internal Parameter(Element owner, string name, StorageType storage, ParameterType type, BuiltInParameterGroup group, BuiltInParameter bip = BuiltInParameter.INVALID)
        {
            this.owner = owner; this.storage = storage;
            def = new InternalDefinition(name, group, type, bip);
            unit = UnitTypeId.General;
        }
        internal Parameter Copy(Element newOwner) { var p = (Parameter)MemberwiseClone(); p.owner = newOwner; return p; }

        public Definition Definition => def;
        public StorageType StorageType => storage;
        public bool IsReadOnly => readOnly;
        public double AsDouble() => storage == StorageType.Double ? dv : 0;
        public int AsInteger() => storage == StorageType.Integer ? iv : 0;
        public string AsString() => storage == StorageType.String ? sv : null;
        public ElementId AsElementId() => new ElementId(storage == StorageType.ElementId ? eid : -1);
        public string AsValueString()
        {
            switch (storage)
            {
                // Doubles are written with up to three decimals in the invariant culture and no
                // unit symbol, whatever the project's rounding and format options, while Revit
                // formats the value as the project's units say.
                case StorageType.Double: return UnitUtils.ConvertFromInternalUnits(dv, Unit).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
                case StorageType.Integer: return ptype == ParameterType.YesNo ? (iv != 0 ? "Yes" : "No") : iv.ToString();
                case StorageType.String: return sv;
                case StorageType.ElementId when bip == BuiltInParameter.ELEM_FAMILY_PARAM && owner?.doc?.GetElement(new ElementId(eid)) is ElementType t: return t.FamilyName;
                case StorageType.ElementId: return eid == -1 ? "" : owner?.doc?.GetElement(new ElementId(eid))?.Name ?? eid.ToString();
                default: return null;
            }
        }
        public ForgeTypeId GetUnitTypeId()
        {
            if (storage != StorageType.Double) throw new Exceptions.InvalidOperationException("The parameter does not have a unit.");
            return Unit;
        }
        bool SetValue(StorageType st, Action set)
        {
            if (st != storage) return false;
            if (readOnly) throw new Exceptions.InvalidOperationException("The parameter is read-only.");
            owner?.Modify();
            set();
            return true;
        }
        /// <summary>
        /// There is no Set(double) here, so double values cannot be changed through this class,
        /// unlike Revit's Parameter.
        /// </summary>
        public bool Set(int value) => SetValue(StorageType.Integer, () => iv = value);
        public bool Set(string value) => SetValue(StorageType.String, () => sv = value);
        public bool Set(ElementId value) => SetValue(StorageType.ElementId, () => eid = value?.IntegerValue ?? -1);
    }

    public class ParameterSet : IEnumerable
    {
        readonly List<Parameter> items;
        internal ParameterSet(List<Parameter> p) { items = p.ToList(); }
        public ParameterSetIterator ForwardIterator() => new ParameterSetIterator(items);
        public IEnumerator GetEnumerator() => ForwardIterator();
    }

    public class ParameterSetIterator : IEnumerator
    {
        readonly List<Parameter> items;
        int i = -1;
        internal ParameterSetIterator(List<Parameter> p) { items = p; }
        public object Current => items[i];
        public bool MoveNext() => ++i < items.Count;
        public void Reset() => i = -1;
    }

    // Elements in id order. With a view: the elements shown in it (not types, not views, not
    // hidden, category shown, inside a temporary isolation).
    public class FilteredElementCollector : IEnumerable<Element>
    {
        readonly Document doc;
        readonly List<Func<Element, bool>> tests = new List<Func<Element, bool>>();
        public FilteredElementCollector(Document document) { doc = document; }
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            doc = document;
            var view = doc.GetElement(viewId) as View ?? throw new Exceptions.ArgumentException("viewId is not a view.");
            tests.Add(e => !(e is ElementType) && !(e is View) && view.Shows(e));
        }
        FilteredElementCollector Where(Func<Element, bool> test) { tests.Add(test); return this; }
        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);
        public FilteredElementCollector OfCategory(BuiltInCategory category) => OfCategoryId(new ElementId(category));
        public FilteredElementCollector OfCategoryId(ElementId categoryId) => Where(e => e.category != null && e.category.Id == categoryId);
        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));
        public IList<Element> ToElements() => this.ToList();
        public ICollection<ElementId> ToElementIds() => this.Select(e => e.Id).ToList();
        /// <summary>
        /// A collector with no filter gives every element here, while Revit throws when a collector
        /// without a filter is iterated.
        /// </summary>
        public IEnumerator<Element> GetEnumerator() => doc.elements.Values.Where(e => tests.All(t => t(e))).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FilteredWorksetCollector : IEnumerable<Workset>
    {
        public FilteredWorksetCollector(Document document) { }
        /// <summary>
        /// This always gives one user workset here, named "Workset1", whatever the document, while
        /// Revit lists the document's worksets of every kind.
        /// </summary>
        public IEnumerator<Workset> GetEnumerator() => new List<Workset> { Workset.Default }.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // A document has one user workset, id 0, holding every element.
    public class Workset
    {
        Workset() { }
        internal static Workset Default => new Workset();
        public string Name => "Workset1";
        public Guid UniqueId => new Guid("00000000-0000-0000-0000-000000000001");
        public WorksetKind Kind => WorksetKind.UserWorkset;
    }

    public class WorksetTable
    {
        /// <summary>
        /// Only id 0 finds a workset here, and any other id gives null.
        /// </summary>
        public Workset GetWorkset(WorksetId id) => id?.IntegerValue == 0 ? Workset.Default : null;
    }
}
