// Stand-in for Revit's API, written for this project (not Autodesk code): Autodesk.Revit.ApplicationServices,
// .Creation, .Attributes and .Exceptions.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.ApplicationServices
{
    public enum LanguageType { Unknown = -1, English_USA = 0, German = 1, Spanish = 2, French = 3, Italian = 4, Dutch = 5, Chinese_Simplified = 6, Chinese_Traditional = 7, Japanese = 8, Korean = 9, Russian = 10, Czech = 11, Polish = 12, Hungarian = 13, Brazilian_Portuguese = 14, English_GB = 15 }

    // Stand-in: public constructor so a host can create it; ActiveAddInId is settable for the same reason.
    public class Application
    {
        public string VersionNumber => "2021";
        public string VersionName => "Autodesk Revit 2021";
        public string VersionBuild => "21.1.0.0";
        public string SubVersionNumber => "2021.1";
        public LanguageType Language => LanguageType.English_USA;
        public string Username => Environment.UserName;
        public AddInId ActiveAddInId { get; set; } = new AddInId(Guid.Empty);
        public Creation.Application Create { get; } = new Creation.Application();
        // Opens a stand-in model file (see ModelFile).
        public Document OpenDocumentFile(string fileName) => ModelFile.Load(fileName, this);
    }

    public class ControlledApplication
    {
        public string VersionNumber => "2021";
        public string VersionName => "Autodesk Revit 2021";
        public LanguageType Language => LanguageType.English_USA;
    }
}

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public Options NewGeometryOptions() => new Options();
    }

    public class ItemFactoryBase { }

    public class Document : ItemFactoryBase
    {
        readonly DB.Document doc;
        internal Document(DB.Document d) { doc = d; }

        // Creates a group and its group type ("Group N") from the elements; a group among them is nested.
        public Group NewGroup(ICollection<ElementId> elementIds)
        {
            doc.CheckModifiable();
            var members = elementIds.Select(i => doc.GetElement(i) ?? throw new Exceptions.ArgumentException("Element " + i + " does not exist.")).ToList();
            if (members.Count == 0) throw new Exceptions.ArgumentException("No elements to group.");
            int n = doc.elements.Values.OfType<GroupType>().Count() + 1;
            while (doc.elements.Values.OfType<GroupType>().Any(t => t.Name == "Group " + n)) n++;
            var type = doc.Add(new GroupType { name = "Group " + n, familyName = "Model Group" }, BuiltInCategory.OST_IOSModelGroups);
            var group = doc.Add(new Group { typeId = type.id }, BuiltInCategory.OST_IOSModelGroups);
            foreach (var m in members) m.groupId = group.id;
            var box = group.get_BoundingBox(null);
            group.location = new LocationPoint(box == null ? XYZ.Zero : new XYZ((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2, box.Min.Z));
            return group;
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType) => Place(location, symbol, null, null, structuralType);
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType) => Place(location, symbol, level, null, structuralType);
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, StructuralType structuralType) => Place(location, symbol, host as Level, host is Level ? null : host, structuralType);

        // The instance gets the symbol's box, placed at location, and the family's instance parameters.
        FamilyInstance Place(XYZ location, FamilySymbol symbol, Level level, Element host, StructuralType st)
        {
            doc.CheckModifiable();
            if (symbol == null || symbol.doc != doc) throw new Exceptions.ArgumentException("The symbol does not belong to this document.");
            if (!symbol.IsActive) throw new Exceptions.InvalidOperationException("The symbol is not active.");
            var family = symbol.Family;
            var fi = new FamilyInstance { typeId = symbol.id, structuralType = st, levelId = level?.id ?? host?.levelId ?? -1, hostId = host?.id ?? -1 };
            fi.location = new LocationPoint(location);
            if (symbol.boxMin != null) { fi.boxMin = symbol.boxMin; fi.boxMax = symbol.boxMax; fi.instTransform = Transform.CreateTranslation(location); }
            doc.Add(fi);
            fi.category = family?.FamilyCategory;
            ModelFile.AddInstanceParameters(fi, symbol);
            if (family != null) fi.parameters.AddRange(family.instanceParameters.Select(p => p.Copy(fi)));
            return fi;
        }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic = 0, Manual = 1, ReadOnly = 2 }
    public enum RegenerationOption { Automatic = 0, Manual = 1 }
    public enum JournalingMode { UsingCommandData = 0, NoCommandData = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { Mode = mode; }
        public JournalingMode Mode { get; }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException { public ApplicationException(string message) : base(message) { } }
    public class InvalidOperationException : ApplicationException { public InvalidOperationException(string message) : base(message) { } }
    public class ModificationOutsideTransactionException : InvalidOperationException { public ModificationOutsideTransactionException(string message) : base(message) { } }
    public class InvalidObjectException : InvalidOperationException { public InvalidObjectException(string message) : base(message) { } }
    public class ArgumentException : ApplicationException { public ArgumentException(string message) : base(message) { } }
}
