// Stand-in for Revit's API, written for this project (not Autodesk code): Autodesk.Revit.ApplicationServices,
// .Creation, .Attributes and .Exceptions.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.ApplicationServices
{
    // Stand-in: public constructor so a host can create it; ActiveAddInId is settable for the same reason.
    public class Application
    {
        public AddInId ActiveAddInId { get; set; } = new AddInId(Guid.Empty);
        public Creation.Application Create { get; } = new Creation.Application();
        // Opens a stand-in model file (see ModelFile).
        public Document OpenDocumentFile(string fileName) => ModelFile.Parse(System.IO.File.ReadAllText(fileName), System.IO.Path.GetFullPath(fileName));
    }
}

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public Options NewGeometryOptions() => new Options();
    }

    public class Document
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
            group.Gather(members);
            return group;
        }

        // The instance gets the symbol's box, placed at location, and the family's instance parameters.
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType)
        {
            doc.CheckModifiable();
            if (symbol == null || symbol.doc != doc) throw new Exceptions.ArgumentException("The symbol does not belong to this document.");
            if (!symbol.IsActive) throw new Exceptions.InvalidOperationException("The symbol is not active.");
            var family = symbol.Family;
            var fi = new FamilyInstance { typeId = symbol.id, structuralType = structuralType };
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
    public enum TransactionMode { Manual = 1 }
    public enum RegenerationOption { Manual = 1 }
    public enum JournalingMode { NoCommandData = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { }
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
