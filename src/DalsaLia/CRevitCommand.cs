/*
 * Exports a Revit model, and optionally its loaded links, through TalrinixLibInterface, and
 * imports a file from that library back into Revit. HelperExport reads the document's display
 * units, gathers every document instance with its placement transform, collects and classifies
 * elements from each instance, picks the views to follow and marks which elements those views
 * show. HelperExportAllRevitObjects then creates scenes, materials, levels, load data and worksets
 * before it sends each element to a type-specific exporter. The steps share lists passed by ref:
 * the document instance list, whose first entry is always the host document, and the filtered
 * element list, whose DocumentIndex points into that instance list. HelperImport opens an import
 * session, creates components in one transaction and commits or rolls it back. Initialize must run
 * before the two dialog methods, because they pass on the fields it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using System.Windows;

using Structure = Autodesk.Revit.DB.Structure;
using Electrical = Autodesk.Revit.DB.Electrical;
using Mechanical = Autodesk.Revit.DB.Mechanical;
using Plumbing = Autodesk.Revit.DB.Plumbing;
using System.IO;
using PririRia;



namespace DalsaLia
{
    /// <summary>
    /// Holds the command context for the export and import dialogs, plus static helpers that do the
    /// work. The static helpers keep no state of their own between calls; everything they use flows
    /// through their parameters.
    /// </summary>
    public class CRevitCommand
    {

        //Internal Application Variables
        public Autodesk.Revit.UI.ExternalCommandData mExternalCommandData = null;
        /// <summary>
        /// Revit application object reached through the command data in Initialize and handed to
        /// the dialogs.
        /// </summary>
        private Autodesk.Revit.ApplicationServices.Application mApplication = null;
        /// <summary>
        /// Document that was active when Initialize ran; its DocumentClosing event carries the
        /// handler that shuts the library down.
        /// </summary>
        private Document mDocument = null;


        /// <summary>
        /// Appends the host document and, when asked, every loaded link to the two lists.
        /// mDocumentList holds one entry per distinct file with a count of its placements.
        /// mDocumentInstanceList holds one entry per placement with the transform, survey point,
        /// project base point and angle used for export. The host entry must go in first, because
        /// each link's transform is built on mDocumentInstanceList[0]. A link whose GetLinkDocument
        /// returns null, because its document is not loaded, is left out.
        /// </summary>
        private static void HelperGetAllDocuments(Autodesk.Revit.ApplicationServices.Application app, Document doc, bool bIncludeLinkedFiles,
            ref List<TalrinixUtils.SOURCEDOCUMENT> mDocumentList, ref List<TalrinixUtils.SOURCEDOCUMENTINSTANCE> mDocumentInstanceList,
            bool bExportAsTrueNorth
        )
        {
            TalrinixUtils.SOURCEDOCUMENT sd = new TalrinixUtils.SOURCEDOCUMENT();
            sd.doc = doc;
            // The host starts with a count of one, so a link that resolves to the host's own path
            // is numbered from two.
            sd.refCount = 1;
            mDocumentList.Add(sd);

            TalrinixUtils.SOURCEDOCUMENTINSTANCE sdi = new TalrinixUtils.SOURCEDOCUMENTINSTANCE();
            sdi.doc = doc;
            sdi.linkInstance = null;
            // Name is the bare file name; the export later keys library document ids by it, so
            // instances that share a name share one id.
            sdi.Name = System.IO.Path.GetFileName(doc.PathName);
            sdi.RevitDocumentUniqueId = TalrinixUtils.GetDocumentUniqueId(doc);
            // Zero means no scene yet; HelperExportAllRevitObjects fills this in, and it stays
            // zero if creating the scene throws.
            sdi.TalrinixSceneId = 0;
            // Main document

            if (bExportAsTrueNorth)
            {
                double projectBasePointAngle;
                XYZ pbp, sp;
                // For the host, the survey point, project base point and base point angle are
                // stored exactly as TalrinixUtils returns them.
                TalrinixUtils.GetSurveyAndProjectBasePoint(doc, out sp, out pbp, out projectBasePointAngle);
                XYZ projectOrigin = new XYZ(0, 0, 0);

                ProjectLocation Project = doc.ActiveProjectLocation;
                // Position of the internal origin within the active shared location, which
                // supplies the east-west, north-south and elevation offsets and the angle.
                ProjectPosition position = Project.get_ProjectPosition(projectOrigin);

                Transform locationTransform = Project.GetTransform();

                Transform totalRotTransform = Project.GetTotalTransform();
                sdi.transform = Autodesk.Revit.DB.Transform.CreateRotation(new Autodesk.Revit.DB.XYZ(0, 0, 1), position.Angle);
                sdi.transform.Origin = new Autodesk.Revit.DB.XYZ(position.EastWest, position.NorthSouth, position.Elevation);
                // The host transform that is kept is the inverse of the active location's total
                // transform. The link code below multiplies each link's placement onto it, so
                // links end up in the same frame as the host.
                sdi.transform = totalRotTransform.Inverse;
                sdi.SurveyPoint = sp;
                sdi.ProjectBasePoint = pbp;
                sdi.ProjectBasePointAngle = projectBasePointAngle;
            }
            else
            {
                // Without true north the host frame is left as it is and every point and the angle
                // are zero. Links are then placed by their own instance transforms alone.
                sdi.transform = Transform.Identity;
                sdi.SurveyPoint = new XYZ(0, 0, 0);
                sdi.ProjectBasePoint = new XYZ(0, 0, 0);
                sdi.ProjectBasePointAngle = 0.0;
            }

            // Added before any link so that index zero is always the host.
            mDocumentInstanceList.Add(sdi);
            //*************** Linked files
            if (!bIncludeLinkedFiles)
            {
                // When links are skipped, each list ends with exactly one entry.
                return;
            }
            // Link instances are found among the elements of the RVT links category; anything else
            // in that category fails the RevitLinkInstance test below and is passed over.
            FilteredElementCollector linksCollector = new FilteredElementCollector(doc);
            linksCollector.OfCategory(BuiltInCategory.OST_RvtLinks);
            if (linksCollector != null)
            {
                foreach (Element element in linksCollector)
                {
                    if (element is RevitLinkInstance)
                    {
                        RevitLinkInstance link = element as RevitLinkInstance;
                        if (link != null)
                        {
                            Document linkDoc = link.GetLinkDocument();
                            if (linkDoc != null)
                            {
                                // Looks up the file's entry by a case-insensitive path match. Two
                                // placements of one link, or a link to the host file itself,
                                // therefore share a single entry and its count.
                                int sourceDocIndex = -1;
                                for (int i = 0; i < mDocumentList.Count; i++)
                                {
                                    if (linkDoc.PathName.Equals(mDocumentList[i].doc.PathName, StringComparison.OrdinalIgnoreCase))
                                    {
                                        sourceDocIndex = i;
                                        break;
                                    }
                                }

                                // A file not listed yet gets an entry with count zero, so its
                                // first placement keeps the plain file name.
                                if (sourceDocIndex == -1)
                                {
                                    // If we have a new document that does not exist in our document list, create an item in the document list
                                    sourceDocIndex = mDocumentList.Count;
                                    TalrinixUtils.SOURCEDOCUMENT newDoc = new TalrinixUtils.SOURCEDOCUMENT();
                                    newDoc.doc = linkDoc;
                                    newDoc.refCount = 0; // Will be incremented at the end of this function
                                    mDocumentList.Add(newDoc);
                                }

                                // Both transforms must be non-null for the placement to be
                                // recorded. Otherwise the link is skipped and no count is raised,
                                // although a file entry added just above stays in the list with
                                // count zero.
                                Transform linkTransform = link.GetTransform();
                                Transform linkTotTransform = link.GetTotalTransform();

                                if (linkTransform != null && linkTotTransform != null)
                                {
                                    XYZ projectOrigin = new XYZ(0, 0, 0);
                                    ProjectLocation linkProject = linkDoc.ActiveProjectLocation;
                                    ProjectPosition linkPosition = linkProject.get_ProjectPosition(projectOrigin);

                                    double linkProjectBasePointAngle;
                                    XYZ linkPbp, linkSp;
                                    TalrinixUtils.GetSurveyAndProjectBasePoint(linkDoc, out linkSp, out linkPbp, out linkProjectBasePointAngle);

                                    TalrinixUtils.SOURCEDOCUMENTINSTANCE linkInstance = new TalrinixUtils.SOURCEDOCUMENTINSTANCE();
                                    linkInstance.doc = linkDoc;
                                    linkInstance.linkInstance = link;
                                    linkInstance.Name = System.IO.Path.GetFileName(linkDoc.PathName);
                                    // Numbering uses the count before this placement is added. The
                                    // first placement of a new file keeps the plain name, the
                                    // second becomes "name #2" and the third "name #3". A link to
                                    // the host file gets "#2" at once, because the host already
                                    // counts one.
                                    if (mDocumentList[sourceDocIndex].refCount > 0)
                                    {
                                        linkInstance.Name += " #" + (1 + mDocumentList[sourceDocIndex].refCount);
                                    }
                                    // The link instance's own UniqueId is used rather than the
                                    // linked document's, so two placements of one file stay
                                    // distinct in the export.
                                    linkInstance.RevitDocumentUniqueId = link.UniqueId;
                                    linkInstance.TalrinixSceneId = 0;
                                    // Link geometry is mapped by the link's placement and then by
                                    // the host frame; mDocumentInstanceList[0] is the host entry
                                    // added above.
                                    linkInstance.transform = mDocumentInstanceList[0].transform * linkTransform;

                                    // For the reference points, the link's own shared position is
                                    // undone first. linkPosTransform rotates by the link's
                                    // position angle about Z and moves to its east-west,
                                    // north-south and elevation offsets, and its inverse is
                                    // applied before the placement.
                                    Transform linkPosTransform = Autodesk.Revit.DB.Transform.CreateRotation(new Autodesk.Revit.DB.XYZ(0, 0, 1), linkPosition.Angle);
                                    linkPosTransform.Origin = new Autodesk.Revit.DB.XYZ(linkPosition.EastWest, linkPosition.NorthSouth, linkPosition.Elevation);
                                    linkTransform = linkTransform * linkPosTransform.Inverse;
                                    // tempTotTransform is the full map for the link's survey and
                                    // base points: undo the link's own location, apply the
                                    // placement, then apply the host frame.
                                    Transform tempTotTransform = mDocumentInstanceList[0].transform * linkTransform;

                                    // Link survey and base points are stored in host space,
                                    // whereas the host's own points are stored as read.
                                    linkInstance.SurveyPoint = tempTotTransform.OfPoint(linkSp);
                                    linkInstance.ProjectBasePoint = tempTotTransform.OfPoint(linkPbp);

                                    // The angle is the signed XY-plane angle between the X axis
                                    // and its image under tempTotTransform. AngleBetween gives
                                    // degrees between -180 and 180, which are turned into radians
                                    // and negated. Example: an image of (0,1) gives 90 degrees,
                                    // which is 1.5708 radians and is stored as -1.5708. The Z part
                                    // of the image is ignored.
                                    XYZ xaxisPoint = new XYZ(1, 0, 0);
                                    XYZ xTransXAxisPoint = tempTotTransform.OfVector(xaxisPoint);
                                    System.Windows.Vector unrotatedvec = new System.Windows.Vector(xaxisPoint.X, xaxisPoint.Y);
                                    System.Windows.Vector rotatedvec = new System.Windows.Vector(xTransXAxisPoint.X, xTransXAxisPoint.Y);

                                    double linkAngleRads = System.Windows.Vector.AngleBetween(unrotatedvec, rotatedvec) * Math.PI / 180.0;
                                    linkInstance.ProjectBasePointAngle = -linkAngleRads;

                                    mDocumentInstanceList.Add(linkInstance);

                                    // Update Document Ref Counts
                                    TalrinixUtils.SOURCEDOCUMENT updatedDocRef = mDocumentList[sourceDocIndex];
                                    // The entry is read into a local, raised and stored back,
                                    // which keeps the change when the list holds value-type
                                    // entries. The new count feeds the numbering of the next
                                    // placement of this file.
                                    updatedDocRef.refCount++;
                                    mDocumentList[sourceDocIndex] = updatedDocRef;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects every model element of one document instance, drops those the filters below
        /// reject, and appends one FILTEREDELEMENT per kept element. Each entry carries the
        /// instance's transform, its index and its link instance id. The method returns false as
        /// soon as the progress call reports a cancel, leaving what was appended so far in
        /// ElementList. A file linked twice is collected twice, once per instance.
        /// </summary>
        private static bool HelperGetDocumentElements(int docIndex, int docCount, Document doc, Transform transform, TalrinixUtils.SOURCEDOCUMENTINSTANCE DocumentInstance, ref List<TalrinixUtils.FILTEREDELEMENT> ElementList)
        {
            // Labels show the position only when there is more than one document. Example: index 1
            // of 3 gives "Collecting elements from document 2/3".
            string collectStr = docCount == 1 ? "Collecting elements from document" : "Collecting elements from document " + (1 + docIndex) + "/" + docCount;
            string classifyStr = docCount == 1 ? "Classifying elements from document" : "Classifying elements from document " + (1 + docIndex) + "/" + docCount;

            // Active design option of this document. It is InvalidElementId when no option is
            // active, which switches the hidden-by-option test off.
            ElementId currentActiveDesignOptionElementId = DesignOption.GetActiveDesignOptionId(doc);


            List<Element> Elements = TalrinixUtils.GetAllModelElements(doc, collectStr);

            // lastper carries the last reported percentage between SetProgress calls, so progress
            // is pushed only when it changes.
            int lastper = 0;
            TalrinixLibInterface.VLIBShowProgress(classifyStr);
            for (int j = 0; j < Elements.Count; j++)
            {
                if (!TalrinixUtils.SetProgress(j, Elements.Count, ref lastper))
                {
                    return false;
                }
                Element Element = Elements[j];

                // Elements without a category skip every filter below and go straight to
                // classification.
                if (Element.Category != null)
                {
                    // A group that is not itself inside another group also skips the category
                    // filters; nested groups and all other elements are filtered.
                    if (!(Element.GetType() == typeof(Group) && Element.GroupId == ElementId.InvalidElementId))
                    {
                        // Internal and invalid categories are never exported.
                        if (Element.Category.CategoryType == CategoryType.Internal || Element.Category.CategoryType == CategoryType.Invalid)
                        {
                            continue;
                        }
                        // From analytical model categories only point, line and area loads are
                        // kept, matched by exact CLR type; every other analytical element is
                        // dropped.
                        if (Element.Category.CategoryType == CategoryType.AnalyticalModel)
                        {
                            Type elementClrType = Element.GetType();
                            if (elementClrType != typeof(Structure.PointLoad) &&
                                elementClrType != typeof(Structure.LineLoad) &&
                                elementClrType != typeof(Structure.AreaLoad))
                            {
                                continue;
                            }
                        }
                        // Elements flagged by TalrinixUtils.IsIssueElement are skipped as well.
                        if (TalrinixUtils.IsIssueElement(Element))
                        {
                            continue;
                        }
                    }
                }

                // Classification decides both whether the element is kept and which exporter
                // handles it later; Unsupported means it is dropped here.
                TalrinixLibInterface.eComponentType elementType = Utils.ClassifyElement(Element);

                if (elementType != TalrinixLibInterface.eComponentType.Unsupported)
                {
                    // Elements in the main model have no design option and get InvalidElementId,
                    // so they are never hidden by an option.
                    ElementId elementDesignOptionElementId = Element.DesignOption != null ? Element.DesignOption.Id : ElementId.InvalidElementId;
                    TalrinixUtils.FILTEREDELEMENT fe = new TalrinixUtils.FILTEREDELEMENT();
                    fe.Element = Element;
                    // Host elements get InvalidElementId and linked elements get their link
                    // instance id. With the element id and document, this later forms the key that
                    // finds the element in the list.
                    fe.LinkInstanceId = DocumentInstance.linkInstance != null ? DocumentInstance.linkInstance.Id : ElementId.InvalidElementId;
                    fe.ObjectClass = elementType;
                    fe.Transform = transform;
                    // This is the instance index, not an index into the distinct document list, so
                    // it can be used directly on DocumentInstanceList.
                    fe.DocumentIndex = docIndex;
                    // Starts false; HelperGetElementListViewVisibility sets it from the chosen
                    // views before export.
                    fe.VisibleInAtLeastOneView = false;
                    fe.TopLevel = null;
                    fe.BotLevel = null;
                    fe.TalrinixObjectId = 0;
                    // An element counts as hidden only when a design option is active and the
                    // element is in another option; with no active option nothing is hidden, and
                    // the main model never is.
                    fe.IsHiddenByActiveDesignOption = currentActiveDesignOptionElementId != ElementId.InvalidElementId && elementDesignOptionElementId != ElementId.InvalidElementId ? currentActiveDesignOptionElementId != elementDesignOptionElementId : false;
                    // Fills TopLevel and BotLevel through the ref parameter, after the other
                    // fields are set.
                    Utils.GetElementLevels(ref fe);
                    ElementList.Add(fe);
                }
            }
            return true;
        }

        /// <summary>
        /// Runs HelperGetDocumentElements for each instance in list order, so each element's
        /// DocumentIndex equals its instance's position. It stops at the first cancel and returns
        /// false, and the instances after that one are not collected.
        /// </summary>
        private static bool HelperGetAllDocumentElements(ref List<TalrinixUtils.SOURCEDOCUMENTINSTANCE> DocumentInstanceList, ref List<TalrinixUtils.FILTEREDELEMENT> ElementList)
        {
            for (int i = 0; i < DocumentInstanceList.Count; i++)
            {
                if (!HelperGetDocumentElements(i, DocumentInstanceList.Count, DocumentInstanceList[i].doc, DocumentInstanceList[i].transform, DocumentInstanceList[i], ref ElementList))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends the subcategories of the document's Load Cases category to the list and skips
        /// entries that are not a Category. The list is not cleared first, so callers pass a fresh
        /// one.
        /// </summary>
        private static void HelperGetLoadCaseCategories(Document document, ref System.Collections.Generic.List<Category> loadCaseCategories)
        {
            System.Collections.IEnumerator subCatEnum = document.Settings.Categories.get_Item(BuiltInCategory.OST_LoadCases).SubCategories.GetEnumerator();
            // Reset places the enumerator before the first item, so the first MoveNext yields it.
            subCatEnum.Reset();
            while (subCatEnum.MoveNext())
            {
                Category cat = subCatEnum.Current as Category;
                if (cat != null)
                {
                    loadCaseCategories.Add(cat);
                }
            }
        }

        /// <summary>
        /// Finds the load case category by a linear search of ids and returns the first match's
        /// name. When nothing matches it returns an empty string, which is then sent as the load
        /// case's category.
        /// </summary>
        private static String HelperGetCategoryName(ElementId loadCaseCategoryId, System.Collections.Generic.List<Category> loadCaseCategories)
        {
            String loadCaseCategory = "";
            foreach (Category cat in loadCaseCategories)
            {
                if (cat.Id.Equals(loadCaseCategoryId))
                {
                    loadCaseCategory = cat.Name;
                    break;
                }
            }
            return loadCaseCategory;
        }



        /// <summary>
        /// Sends everything collected so far to the library in a fixed order: scenes, per-element
        /// scene ids, systems, materials, levels, load cases and combinations, every element, then
        /// views. Each stage fills a lookup dictionary that later stages pass by ref to the Utils
        /// exporters, so elements find their scene, material, level and load case ids already made.
        /// Most single-step failures are swallowed so one bad item does not stop the rest; some
        /// failures add the element to ElementsToHighlight. The method returns false only when
        /// progress reports a cancel.
        /// </summary>
        private static bool HelperExportAllRevitObjects(Autodesk.Revit.ApplicationServices.Application RevitApp, CRevitCommand Cmd, Autodesk.Revit.ApplicationServices.Application appServices,
            ref List<Element> ElementsToHighlight, HashSet<TalrinixLibInterface.eComponentType> ComponentsToExportHashSet,
            List<TalrinixUtils.SOURCEDOCUMENTINSTANCE> DocumentInstanceList, ref List<TalrinixUtils.FILTEREDELEMENT> ElementList,
            ref List<Utils.VIEWEX> ViewList,
            ref PririRia.AppSettings settings
            )
        {
            Dictionary<long, uint> levelIdFileIdToTalrinixLevelId = new Dictionary<long, uint>(); // This is a concatenation of the level id and its document index. The document index is required because we won't have a level for all documents necessarily in the exported file.
            // Material ids keyed by Revit UniqueId and shared across documents, so a material
            // found in several documents is exported once.
            Dictionary<String, uint> materialUniqueIdToTalrinixMaterialId = new Dictionary<string, uint>();
            // Keyed by instance name and filled the first time an element from that instance is
            // exported.
            Dictionary<String, uint> documentNameToTalrinixDocumentId = new Dictionary<String, uint>();
            // Keyed by WorksetId alone, not by document, so the first element seen with a given id
            // fixes the mapping for every document.
            Dictionary<WorksetId, uint> worksetIdToTalrinixWorksetId = new Dictionary<WorksetId, uint>();
            // This map and the family map below are passed by ref to every exporter call, so their
            // contents are shared across all elements.
            Dictionary<String, uint> parameterKeyToTalrinixParameterId = new Dictionary<string, uint>();
            Dictionary<String, uint> typeUniqueIdToTalrinixFamilyId = new Dictionary<string, uint>();
            // Filled with load cases whose library id is above zero, and read by ExportLoad.
            Dictionary<String, uint> loadCaseNameToTalrinixLoadCaseId = new Dictionary<string, uint>();


            //Documents->CreateScene
            TalrinixLibInterface.VLIBShowProgress("Creating " + DocumentInstanceList.Count + " Models");
            // One scene per instance. If VLIBCreateScene throws, the instance keeps scene id zero
            // and the export goes on.
            for (int i = 0; i < DocumentInstanceList.Count; i++)
            {
                try
                {
                    TalrinixUtils.SOURCEDOCUMENTINSTANCE document = DocumentInstanceList[i];
                    document.TalrinixSceneId = TalrinixLibInterface.VLIBCreateScene(document.Name, document.RevitDocumentUniqueId, Utils.ConvertVector(document.SurveyPoint), Utils.ConvertVector(document.ProjectBasePoint), document.ProjectBasePointAngle);
                    // The updated copy is stored back so the scene id stays in the list for the
                    // steps that follow.
                    DocumentInstanceList[i] = document;
                }
                catch { }
            }

            //Set Element SceneId
            for (int i = 0; i < ElementList.Count; i++)
            {
                // Copies each element's scene id from its instance. This must come after scene
                // creation, because before it every instance still holds zero.
                TalrinixUtils.FILTEREDELEMENT element = ElementList[i];
                element.TalrinixSceneId = DocumentInstanceList[ElementList[i].DocumentIndex].TalrinixSceneId;
                ElementList[i] = element;
            }


            TalrinixLibInterface.VLIBShowProgress("Exporting Systems");
            List<TalrinixUtils.MECHSYS> mechSystems = new List<TalrinixUtils.MECHSYS>();
            List<TalrinixUtils.ELECSYS> elecSystems = new List<TalrinixUtils.ELECSYS>();
            List<TalrinixUtils.PIPESYS> pipeSystems = new List<TalrinixUtils.PIPESYS>();
            foreach (TalrinixUtils.SOURCEDOCUMENTINSTANCE document in DocumentInstanceList)
            {
                try
                {
                    // Systems from all documents go into three shared lists that every element is
                    // later checked against; a document that throws is skipped by the empty catch.
                    Utils.GetAllSystems(document.doc, ref mechSystems, ref elecSystems, ref pipeSystems);
                }
                catch { }
            }


            //Build Materials
            TalrinixLibInterface.VLIBShowProgress("Exporting Materials");
            // Materials are gathered per document and exported once per UniqueId. If
            // ExportMaterial throws, nothing is recorded, so the same material met in a later
            // document is tried again.
            foreach (TalrinixUtils.SOURCEDOCUMENTINSTANCE document in DocumentInstanceList)
            {
                List<Material> materialList = new List<Material>();
                TalrinixUtils.GetAllMaterials(document.doc, ref materialList);
                foreach (Material material in materialList)
                {
                    try
                    {
                        uint talrinixMaterialId = 0;
                        if (!materialUniqueIdToTalrinixMaterialId.TryGetValue(material.UniqueId, out talrinixMaterialId))
                        {
                            talrinixMaterialId = Utils.ExportMaterial(material);
                            materialUniqueIdToTalrinixMaterialId.Add(material.UniqueId, talrinixMaterialId);
                        }
                    }
                    catch
                    {
                    }
                }
            }


            //Build Levels
            TalrinixLibInterface.VLIBShowProgress("Exporting Levels");
            // Levels are keyed by TalrinixUtils.GetElementRevitLevelId of the level id and the
            // instance index i, so one level in two placements of a file becomes two library
            // levels.
            for (int i = 0; i < DocumentInstanceList.Count; i++)
            {
                TalrinixUtils.SOURCEDOCUMENTINSTANCE document = DocumentInstanceList[i];

                FilteredElementCollector levelCollector = new FilteredElementCollector(document.doc);
                levelCollector.OfClass(typeof(Level));

                foreach (Level level in levelCollector.ToElements())
                {
                    try
                    {
                        double levelElevation = level.ProjectElevation;
                        // Example: a level at 10 with the host base point at Z 100 is sent at 110.
                        // The offset always comes from entry zero, the host, for the levels of
                        // every instance, and Count > 0 always holds inside this loop.
                        if (settings.considerSurveyPointAndTrueNorth && DocumentInstanceList.Count > 0)
                        {
                            // Set all level elevations to worldspace coordinates NOT project
                            levelElevation += DocumentInstanceList[0].ProjectBasePoint.Z;
                        }
                        uint levelTalrinixObjectId = TalrinixLibInterface.VLIBCreateLevel(levelElevation, level.Name, level.UniqueId, document.TalrinixSceneId, document.RevitDocumentUniqueId);
                        // On a repeated key Add throws and the catch skips the mapping, so the
                        // first entry for that key stays.
                        levelIdFileIdToTalrinixLevelId.Add(TalrinixUtils.GetElementRevitLevelId(level.Id, i), levelTalrinixObjectId);
                    }
                    catch { }
                }
            }

            //Setup Load Case stuff
            TalrinixLibInterface.VLIBBeginLoadCasesAndCombinations();

            //Build Load Cases
            TalrinixLibInterface.VLIBShowProgress("Exporting Load Cases");
            foreach (TalrinixUtils.SOURCEDOCUMENTINSTANCE document in DocumentInstanceList)
            {
                try
                {
                    List<Category> loadCaseCategories = new List<Category>();
                    // Category names come from the Load Cases subcategories of the same document
                    // as the load case.
                    HelperGetLoadCaseCategories(document.doc, ref loadCaseCategories);
                    FilteredElementCollector LoadCaseCollector = new FilteredElementCollector(document.doc);
                    LoadCaseCollector.OfClass(typeof(Structure.LoadCase));
                    foreach (Structure.LoadCase loadCase in LoadCaseCollector.ToElements())
                    {
                        String categoryName = HelperGetCategoryName(loadCase.Category.Id, loadCaseCategories);
                        uint talrinixLoadCaseId = TalrinixLibInterface.VLIBCreateLoadCase(loadCase.Name, categoryName, loadCase.UniqueId);
                        if (talrinixLoadCaseId > 0)
                        {
                            // Keyed by name only. A second load case with a name already present,
                            // for example one in a link, makes Add throw, and the catch around the
                            // document then skips the rest of that document's load cases.
                            loadCaseNameToTalrinixLoadCaseId.Add(loadCase.Name, talrinixLoadCaseId);
                        }
                    }
                }
                catch { }

            }

            //Building Load Combinations
            TalrinixLibInterface.VLIBShowProgress("Exporting Load Combinations");
            // There is no try here, so an exception while reading combinations leaves this method
            // and reaches the caller's catch.
            foreach (TalrinixUtils.SOURCEDOCUMENTINSTANCE document in DocumentInstanceList)
            {
                FilteredElementCollector LoadCombinationCollector = new FilteredElementCollector(document.doc);
                LoadCombinationCollector.OfClass(typeof(Structure.LoadCombination));
                foreach (Structure.LoadCombination loadCombination in LoadCombinationCollector.ToElements())
                {
                    IList<Structure.LoadComponent> loadComponents = loadCombination.GetComponents();
                    String description = "";
                    // The description lists each component as factor*name joined by " + ", for
                    // example "1.2*Dead + 1.6*Live". Components whose id does not resolve to an
                    // element are left out, and the factor is formatted in the current culture.
                    for (int i = 0; i < loadComponents.Count; i++)
                    {
                        var loadComponent = loadComponents[i];
                        var loadCase = document.doc.GetElement(loadComponent.LoadCaseOrCombinationId);
                        if (loadCase != null)
                        {
                            if (description.Length > 0)
                            {
                                description += " + ";
                            }
                            description += loadComponent.Factor + "*" + loadCase.Name;
                        }
                    }
                    TalrinixLibInterface.VLIBCreateLoadCombination(loadCombination.Name, description, loadCombination.UniqueId);
                }
            }
            TalrinixLibInterface.VLIBEndLoadCasesAndCombinations();


            TalrinixLibInterface.VLIBShowProgress("Determining Detail Level");
            // The geometry options are disposed at the end of this using block, which spans both
            // element and view export.
            using (Autodesk.Revit.DB.Options revitGeomOptions = appServices.Create.NewGeometryOptions())
            {
                if (settings.exportViews == PririRia.AppSettings.eExportViews.none)
                {
                    // With no views exported, geometry is always taken at Fine.
                    revitGeomOptions.DetailLevel = ViewDetailLevel.Fine;
                }
                else
                {
                    // Otherwise the detail level starts at the options' default and is raised to
                    // the highest DetailLevel among the views. Example: views at Coarse and Medium
                    // give Medium. A view that throws here is ignored.
                    for (int i = 0; i < ViewList.Count; i++)
                    {
                        try
                        {
                            ViewDetailLevel viewDetailLevel = ViewList[i].v.DetailLevel;
                            if (viewDetailLevel > revitGeomOptions.DetailLevel)
                            {
                                revitGeomOptions.DetailLevel = viewDetailLevel;
                            }
                        }
                        catch { }
                    }
                    // forceFineDetail overrides whatever level the views gave.
                    if (settings.forceFineDetail)
                    {
                        revitGeomOptions.DetailLevel = ViewDetailLevel.Fine;
                    }
                }


                //Cache worksets
                TalrinixLibInterface.VLIBShowProgress("Extracting Worksets");
                List<WorksetTable> worksetTableList = new List<WorksetTable>();
                // Workset tables are read once, one per instance that yields a table, and in
                // instance order; an instance whose call throws adds none.
                foreach (TalrinixUtils.SOURCEDOCUMENTINSTANCE document in DocumentInstanceList)
                {
                    try
                    {
                        worksetTableList.Add(document.doc.GetWorksetTable());
                    }
                    catch { }
                }

                TalrinixLibInterface.VLIBShowProgress("Exporting " + ElementList.Count + " Elements");

                int lastper = 0;
                // A cancel returns false at once. The elements after it are not exported, and the
                // caller rolls the transaction back.
                for (int i = 0; i < ElementList.Count; i++)
                {
                    TalrinixUtils.FILTEREDELEMENT element = ElementList[i];
                    if (!TalrinixUtils.SetProgress(i, ElementList.Count, ref lastper))
                    {
                        return false;
                    }

                    // Four gates in turn: not hidden by the active design option unless
                    // includeHidden is set; still a valid Revit object; in the requested component
                    // set, where null means every type; and seen in a view unless includeHidden is
                    // set.
                    if (settings.includeHidden || !element.IsHiddenByActiveDesignOption)
                    {
                        if (element.Element.IsValidObject)
                        {
                            if (ComponentsToExportHashSet == null || ComponentsToExportHashSet.Contains(element.ObjectClass))
                            {
                                if (element.VisibleInAtLeastOneView || settings.includeHidden)
                                {
                                    try
                                    {
                                        // Stop and wait for data to be written and then resume exports
                                        TalrinixLibInterface.VLIBWaitForWriteQueue(settings.exportCacheSize_Processing, settings.exportCacheSize_FileWrite);

                                        // Get System Id
                                        List<uint> systemIds = new List<uint>();
                                        // Wires are matched to electrical systems by MEPSystem id.
                                        // Every other element is tested for membership in each
                                        // mechanical, piping and electrical system's element
                                        // collection, so one element can collect several system
                                        // ids.
                                        Electrical.Wire wire = element.Element as Electrical.Wire;
                                        if (wire != null)
                                        {
                                            if (wire.MEPSystem != null)
                                            {
                                                ElementId elecSystemId = wire.MEPSystem.Id;
                                                foreach (TalrinixUtils.ELECSYS system in elecSystems)
                                                {
                                                    if (system.Id == elecSystemId)
                                                    {
                                                        systemIds.Add(system.UniqueId);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            foreach (TalrinixUtils.MECHSYS mechSystem in mechSystems)
                                            {
                                                if (mechSystem.Elements.Contains(element.Element))
                                                {
                                                    systemIds.Add(mechSystem.UniqueId);
                                                }
                                            }
                                            foreach (TalrinixUtils.PIPESYS pipeSystem in pipeSystems)
                                            {
                                                if (pipeSystem.Elements.Contains(element.Element))
                                                {
                                                    systemIds.Add(pipeSystem.UniqueId);
                                                }
                                            }
                                            foreach (TalrinixUtils.ELECSYS electSystem in elecSystems)
                                            {
                                                if (electSystem.Elements.Contains(element.Element))
                                                {
                                                    systemIds.Add(electSystem.UniqueId);
                                                }
                                            }
                                        }

                                        // Get Workset id
                                        uint talrinixWorksetId = 0;
                                        // On a cache miss every workset table is asked. Each table
                                        // with a named workset for this id creates a library
                                        // workset, and the last such id is kept. Zero is cached
                                        // when no table has a named match, and the cache then
                                        // answers later lookups for that id.
                                        if (!worksetIdToTalrinixWorksetId.TryGetValue(element.Element.WorksetId, out talrinixWorksetId))
                                        {
                                            foreach (WorksetTable worksetTable in worksetTableList)
                                            {
                                                Workset worksetData = worksetTable.GetWorkset(element.Element.WorksetId);
                                                if (worksetData != null && worksetData.Name.Length > 0)
                                                {
                                                    String uniqueId = "";
                                                    Guid g = worksetData.UniqueId;
                                                    uniqueId = g.ToString();

                                                    talrinixWorksetId = TalrinixLibInterface.VLIBCreateWorkset(worksetData.Name, uniqueId);
                                                }
                                            }
                                            worksetIdToTalrinixWorksetId.Add(element.Element.WorksetId, talrinixWorksetId);
                                        }

                                        // Get Document Id
                                        uint talrinixDocumentId = 0;
                                        // The element's instance comes from DocumentIndex; the
                                        // library document is created the first time an instance
                                        // name is met.
                                        TalrinixUtils.SOURCEDOCUMENTINSTANCE sdi = DocumentInstanceList[element.DocumentIndex];
                                        if (!documentNameToTalrinixDocumentId.TryGetValue(sdi.Name, out talrinixDocumentId))
                                        {
                                            talrinixDocumentId = TalrinixLibInterface.VLIBCreateDocument(sdi.Name, TalrinixLibInterface.eDocumentSource.Revit2016, sdi.RevitDocumentUniqueId);
                                            documentNameToTalrinixDocumentId.Add(sdi.Name, talrinixDocumentId);
                                        }

                                        // Export the elements, let each one handle the error itself for now
                                        if (element.ObjectClass == TalrinixLibInterface.eComponentType.BoxMarkup3D)
                                        {
                                            // Scope boxes go to ExportScopeBox first and fall back
                                            // to a triangle mesh when it returns false; several
                                            // types below repeat this specialised-then-mesh
                                            // pattern.
                                            if (!Utils.ExportScopeBox(revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                ref settings, element.ObjectClass,
                                                talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {
                                                Utils.ExportElementTriangleMeshes(ref element, revitGeomOptions, ref levelIdFileIdToTalrinixLevelId,
                                                    ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                    talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                    systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId, false, true, 0, ""
                                                );
                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.Area || element.ObjectClass == TalrinixLibInterface.eComponentType.Room)
                                        {
                                            // Areas and rooms go to ExportSpatial and fall back to
                                            // a mesh when it returns false.
                                            if (!Utils.ExportSpatial(revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                ref materialUniqueIdToTalrinixMaterialId, ref settings, settings.GetRevitTessellateDetail(),
                                                element.ObjectClass, talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {
                                                Utils.ExportElementTriangleMeshes(ref element, revitGeomOptions, ref levelIdFileIdToTalrinixLevelId,
                                                    ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                    talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                    systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId, false, true, 0, ""
                                                    );
                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.Rebar || element.ObjectClass == TalrinixLibInterface.eComponentType.Pipe
                                            || element.ObjectClass == TalrinixLibInterface.eComponentType.PipeInsulation
                                            )
                                        {
                                            // Rebar, pipe and pipe insulation share ExportRebar
                                            // and fall back to a mesh when it returns false.
                                            if (!Utils.ExportRebar(revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                    ref settings, element.ObjectClass, talrinixWorksetId, ref materialUniqueIdToTalrinixMaterialId, element.Transform,
                                                    talrinixDocumentId, systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                    ))
                                            {
                                                Utils.ExportElementTriangleMeshes(ref element, revitGeomOptions, ref levelIdFileIdToTalrinixLevelId,
                                                    ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                    talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                    systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId, false, true, 0, ""
                                                );
                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.RevisionCloudMarkup3D)
                                        {
                                            // Revision clouds, dimensions, text notes, CAD files,
                                            // grid lines, point clouds, fabric and wire have no
                                            // fallback: a false return is ignored and the element
                                            // is not highlighted.
                                            if (!Utils.ExportRevisionCloud(revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                ref settings, element.ObjectClass, talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {

                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.PointToPointDimension || element.ObjectClass == TalrinixLibInterface.eComponentType.LineStripDimension)
                                        {
                                            if (!Utils.ExportDimension(revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                ref settings, element.ObjectClass, talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {

                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.TextMarkup3D)
                                        {
                                            if (!Utils.ExportTextNote(revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                ref settings, element.ObjectClass, talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {

                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.CADFile)
                                        {
                                            // ExportCADFile also receives the two write-queue
                                            // cache sizes from settings, which no other exporter
                                            // here is given.
                                            if (!Utils.ExportCADFile(revitGeomOptions, ref levelIdFileIdToTalrinixLevelId, ref materialUniqueIdToTalrinixMaterialId,
                                                                        ref element, ref settings, settings.GetRevitTessellateDetail(), element.ObjectClass, talrinixWorksetId,
                                                                        settings.exportCacheSize_Processing, settings.exportCacheSize_FileWrite,
                                                                        element.Transform, talrinixDocumentId,
                                                                        systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                                        ))
                                            {

                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.AreaLoad || element.ObjectClass == TalrinixLibInterface.eComponentType.LineLoad
                                                || element.ObjectClass == TalrinixLibInterface.eComponentType.PointLoad)
                                        {
                                            // A load that fails to export is added to
                                            // ElementsToHighlight; ExportLoad also receives the
                                            // load case map built earlier.
                                            if (!Utils.ExportLoad(ref element, ref levelIdFileIdToTalrinixLevelId, ref settings, element.ObjectClass,
                                                talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId,
                                                ref loadCaseNameToTalrinixLoadCaseId
                                                ))
                                            {
                                                ElementsToHighlight.Add(element.Element);
                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.GridLine)
                                        {
                                            if (!Utils.ExportGridLine(ref element, ref levelIdFileIdToTalrinixLevelId, ref settings, element.ObjectClass,
                                                talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {

                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.PointCloud)
                                        {
                                            // Point clouds also get the export-all flag, the point
                                            // cap and the average point spacing from settings.
                                            if (!Utils.ExportPointCloud(ref element, ref levelIdFileIdToTalrinixLevelId, ref settings, element.ObjectClass,
                                                                        talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                                        systemIds,
                                                                        settings.pointCloudsExportAll, settings.pointCloudsMaximumPointCount, settings.pointCloudsPointAverageDistance,
                                                                        ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {

                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.Wall || element.ObjectClass == TalrinixLibInterface.eComponentType.StructuralWall
                                            || element.ObjectClass == TalrinixLibInterface.eComponentType.CurtainWall || element.ObjectClass == TalrinixLibInterface.eComponentType.StructuralCurtainWall
                                            || element.ObjectClass == TalrinixLibInterface.eComponentType.FoundationWall)
                                        {
                                            Autodesk.Revit.DB.Wall wall = element.Element as Autodesk.Revit.DB.Wall;
                                            bool bWallHasBeenExported = false;
                                            // Only basic walls go to ExportWall. Curtain and
                                            // stacked walls, and elements that are not a Wall, go
                                            // straight to the mesh fallback, and its result is
                                            // ignored.
                                            if (wall != null && wall.WallType.Kind != WallKind.Curtain && wall.WallType.Kind != WallKind.Stacked)
                                            {
                                                if (Utils.ExportWall(RevitApp, revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId, ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId))
                                                {
                                                    bWallHasBeenExported = true;
                                                }
                                            }
                                            if (!bWallHasBeenExported && !Utils.ExportElementTriangleMeshes(ref element, revitGeomOptions, ref levelIdFileIdToTalrinixLevelId,
                                                ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                    talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                    systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId, false, true, 0, ""))
                                            {
                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.Floor || element.ObjectClass == TalrinixLibInterface.eComponentType.StructuralFloor
                                                || element.ObjectClass == TalrinixLibInterface.eComponentType.FoundationFloor || element.ObjectClass == TalrinixLibInterface.eComponentType.Ceiling
                                                || element.ObjectClass == TalrinixLibInterface.eComponentType.Ramp)
                                        {
                                            // Floors, structural and foundation floors, ceilings
                                            // and ramps go to ExportFloor and fall back to a mesh
                                            // when it returns false.
                                            if (!Utils.ExportFloor(revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId, ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {
                                                Utils.ExportElementTriangleMeshes(ref element, revitGeomOptions, ref levelIdFileIdToTalrinixLevelId,
                                                    ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                    talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                    systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId, false, true, 0, ""
                                                    );
                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.Column || element.ObjectClass == TalrinixLibInterface.eComponentType.StructuralColumn)
                                        {
                                            // Columns try ExportColumn and then a mesh, and the
                                            // element is highlighted only when both fail; beams
                                            // and braces below follow the same rule.
                                            if (!Utils.ExportColumn(Cmd, revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId))
                                            {
                                                if (!Utils.ExportElementTriangleMeshes(ref element, revitGeomOptions, ref levelIdFileIdToTalrinixLevelId,
                                                    ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                    talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                    systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId, false, true, 0, ""))
                                                {
                                                    ElementsToHighlight.Add(element.Element);
                                                }
                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.Beam || element.ObjectClass == TalrinixLibInterface.eComponentType.StructuralBeam
                                            || element.ObjectClass == TalrinixLibInterface.eComponentType.Brace)
                                        {
                                            if (!Utils.ExportBeam(Cmd, revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId, appServices,
                                                ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {
                                                if (!Utils.ExportElementTriangleMeshes(ref element, revitGeomOptions, ref levelIdFileIdToTalrinixLevelId,
                                                           ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                    talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                    systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId, false, true, 0, ""))
                                                {
                                                    ElementsToHighlight.Add(element.Element);
                                                }
                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.Fabric)
                                        {
                                            if (!Utils.ExportFabricSheet(revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                ref settings, element.ObjectClass, talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {
                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.Wire)
                                        {
                                            if (!Utils.ExportWire(revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                ref settings, element.ObjectClass, talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId
                                                ))
                                            {
                                            }
                                        }
                                        else if (element.ObjectClass == TalrinixLibInterface.eComponentType.Foundation)
                                        {
                                            bool bExportedAsFloorOrColumn = false;

                                            double minX = 0;
                                            double maxX = 0;
                                            double minY = 0;
                                            double maxY = 0;
                                            double minZ = 0;
                                            double maxZ = 0;

                                            // Foundations are sent as a column or a floor by
                                            // shape, using bounds taken after element.Transform. A
                                            // Z extent at least twice the larger of X and Y means
                                            // FoundationColumn: a 1 by 1 footing 3 tall gives 3. A
                                            // 4 by 2 pad 1 thick gives 0.25, so FoundationFloor. A
                                            // zero XY extent with height gives infinity, which
                                            // means column; all-zero extents give NaN, which fails
                                            // the test and means floor.
                                            if (Utils.GetElementGeometryBounds(revitGeomOptions, element.Element, out minX, out maxX, out minY, out maxY, out minZ, out maxZ, element.Transform))
                                            {
                                                double lengthX = maxX - minX;
                                                double lengthY = maxY - minY;
                                                double lengthZ = maxZ - minZ;
                                                double maxLengthXY = Math.Max(lengthX, lengthY);

                                                if (lengthZ / maxLengthXY >= 2.0)
                                                {
                                                    bExportedAsFloorOrColumn = Utils.ExportColumn(Cmd, revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                        ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, TalrinixLibInterface.eComponentType.FoundationColumn,
                                                        talrinixWorksetId, element.Transform, talrinixDocumentId, systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId);
                                                }
                                                else
                                                {
                                                    bExportedAsFloorOrColumn = Utils.ExportFloor(revitGeomOptions, ref element, ref levelIdFileIdToTalrinixLevelId,
                                                        ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, TalrinixLibInterface.eComponentType.FoundationFloor,
                                                         talrinixWorksetId, element.Transform, talrinixDocumentId, systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId);
                                                }

                                            }
                                            // If the bounds cannot be read or the chosen exporter
                                            // returns false, the foundation is meshed under its
                                            // own class; a failed mesh is not highlighted.
                                            if (!bExportedAsFloorOrColumn && !Utils.ExportElementTriangleMeshes(ref element, revitGeomOptions, ref levelIdFileIdToTalrinixLevelId,
                                                    ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                    talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                    systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId, false, true, 0, ""))
                                            {
                                            }
                                        }
                                        else// Generic triangle-mesh and then linedrawing attempt
                                        {
                                            // Every other class is meshed, and when that returns
                                            // false it is drawn as lines instead.
                                            if (!Utils.ExportElementTriangleMeshes(ref element, revitGeomOptions, ref levelIdFileIdToTalrinixLevelId,
                                                        ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                    talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                    systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId, false, true, 0, ""))
                                            {
                                                Utils.ExportLineDrawing(ref element, revitGeomOptions, ref levelIdFileIdToTalrinixLevelId,
                                                    ref settings, settings.GetRevitTessellateDetail(), ref materialUniqueIdToTalrinixMaterialId, element.ObjectClass,
                                                    talrinixWorksetId, element.Transform, talrinixDocumentId,
                                                    systemIds, ref parameterKeyToTalrinixParameterId, ref typeUniqueIdToTalrinixFamilyId, false, true, 0
                                                    );
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // Any exception in the block above highlights the element,
                                        // and the loop moves on to the next one.
                                        ElementsToHighlight.Add(element.Element);
                                    }

                                    // Stores back what the exporters left in the ref parameter.
                                    ElementList[i] = element;
                                }
                            }
                        }
                    }
                }



                //EXPORT VIEWS
                if (settings.exportViews != PririRia.AppSettings.eExportViews.none)
                {
                    // The label is singular for exactly one view.
                    if (ViewList.Count == 1)
                    {
                        TalrinixLibInterface.VLIBShowProgress("Exporting View");
                    }
                    else
                    {
                        TalrinixLibInterface.VLIBShowProgress("Exporting " + ViewList.Count + " Views");
                    }


                    lastper = 0;
                    for (int i = 0; i < ViewList.Count; i++)
                    {
                        // Views are exported only after all elements, each with the host
                        // instance's transform and the final element list.
                        Utils.ExportView(ref ViewList, i, DocumentInstanceList[0].transform, ref ElementList);

                        // Progress counts from one here, so the last view reports the full count.
                        if (!TalrinixUtils.SetProgress(i + 1, ViewList.Count, ref lastper))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }



        /// <summary>
        /// Turns a rounding step into a count of decimal places: the first p for which Accuracy
        /// times 10 to the p reaches 0.999. Example: 0.01 gives 0.01, then 0.1, then 1.0 at p = 2,
        /// so 2. An accuracy of 1 gives 0, and 0.125 gives 1 because 1.25 passes. The 0.999 bound
        /// lets a product that falls just short of 1 in floating point still count.
        /// </summary>
        private static int GetRevitFormatOptionsAccuracyAsDecimalPlaces(double Accuracy)
        {
            int factor = 1;
            for (int decimalPlace = 0; decimalPlace < 10; ++decimalPlace)
            {
                if (Accuracy * factor >= 0.999)
                {
                    return decimalPlace;
                }
                factor *= 10;
            }
            // Reached only when accuracy is below about 1e-9, and then returns the factor itself,
            // not a count of places.
            return factor;
        }


        /// <summary>
        /// Decides whether a view may be exported; GetViews uses this same test for every selection
        /// mode. It rejects null and template views, views with model categories hidden but imports
        /// shown, Rendering and Raytrace display styles, the listed view types, and any view whose
        /// name contains "analytic". Plan, ceiling, elevation and 3D views, among others, pass.
        /// </summary>
        public static bool IsViewOKForExport(View view)
        {
            if (view == null)
            {
                return false;
            }
            if (view.IsTemplate)
            {
                return false;
            }

            // A view that hides model categories while showing imports would show only imported
            // geometry.
            if (view.AreModelCategoriesHidden && !view.AreImportCategoriesHidden)
            {
                // On desktop revit, this will omit perspective views by default since perspective view model objects are hidden by default
                return false;
            }

            bool bViewTypeOK = true;
            DisplayStyle displayStyle = view.DisplayStyle;
            if (displayStyle == DisplayStyle.Rendering || displayStyle == DisplayStyle.Raytrace)
            {
                // Rendering and Raytrace, to us, don't mean anything so don't include them
                bViewTypeOK = false;
            }
            if (!bViewTypeOK)
            {
                return false;
            }
            bViewTypeOK = true;
            // Section and detail views are rejected together with schedules, sheets, reports,
            // legends and browser views.
            switch (view.ViewType)
            {
                case ViewType.Undefined:
                case ViewType.Schedule:
                case ViewType.DrawingSheet:
                case ViewType.ProjectBrowser:
                case ViewType.Report:
                case ViewType.DraftingView:
                case ViewType.Legend:
                case ViewType.SystemBrowser:
                case ViewType.Section:
                case ViewType.Detail:
                case ViewType.CostReport:
                case ViewType.LoadsReport:
                case ViewType.PresureLossReport:
                case ViewType.ColumnSchedule:
                case ViewType.PanelSchedule:
                case ViewType.Rendering:
                case ViewType.Internal:
                    bViewTypeOK = false;
                    break;
            }

            if (!bViewTypeOK)
            {
                return false;
            }

            // Example: a view named "Structural Analytical 3D" is rejected; the match ignores case
            // under the current culture.
            if (view.Name.IndexOf("analytic", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fills ViewList with the views chosen by settings.exportViews: all views, all 3D views,
        /// the active view, or the first view whose name matches exportViewName; any other mode
        /// adds nothing. With forceFineDetail, each chosen view is swapped for the view
        /// TalrinixUtils.SetViewFineDetailLevel returns and flagged so HelperExport deletes it
        /// afterwards. Each kept view then gets its category map and, for plan views, its view
        /// range levels. Returns false when the named view is missing or progress reports a cancel.
        /// </summary>
        public static bool GetViews(Autodesk.Revit.DB.Document rvtDoc, ref List<Utils.VIEWEX> ViewList, ref List<Workset> WorksetList, ref PririRia.AppSettings settings)
        {
            if (settings.exportViews == PririRia.AppSettings.eExportViews.all || settings.exportViews == PririRia.AppSettings.eExportViews.all3D)
            {
                FilteredElementCollector viewCollector;
                if (settings.exportViews == PririRia.AppSettings.eExportViews.all)
                {
                    viewCollector = new FilteredElementCollector(rvtDoc).OfClass(typeof(View));
                }
                else
                {
                    viewCollector = new FilteredElementCollector(rvtDoc).OfClass(typeof(View3D));
                }

                foreach (Element e in viewCollector.ToElements())
                {
                    View v = e as View;

                    if (IsViewOKForExport(v))
                    {
                        // The title is read before any swap, so the exported name stays the title
                        // of the user's view.
                        String viewTitle = v.Title;
                        bool bWasCreatedByPlugin = false;
                        if (settings.forceFineDetail)
                        {
                            View newView = TalrinixUtils.SetViewFineDetailLevel(rvtDoc, v);
                            // A null result keeps the original view and leaves the flag false, so
                            // nothing is deleted later.
                            if (newView != null)
                            {
                                v = newView;
                                bWasCreatedByPlugin = true;
                            }
                        }
                        Utils.VIEWEX viewItem = new Utils.VIEWEX();

                        viewItem.Create(v, bWasCreatedByPlugin, viewTitle);
                        ViewList.Add(viewItem);
                    }
                }
            }
            else if (settings.exportViews == PririRia.AppSettings.eExportViews.current)
            {
                View v = rvtDoc.ActiveView;
                // The active view is still filtered, so an excluded active view leaves the list
                // empty.
                if (IsViewOKForExport(v))
                {
                    String viewTitle = v.Title;
                    bool bWasCreatedByPlugin = false;
                    if (settings.forceFineDetail)
                    {
                        View newView = TalrinixUtils.SetViewFineDetailLevel(rvtDoc, v);
                        if (newView != null)
                        {
                            v = newView;
                            bWasCreatedByPlugin = true;
                        }
                    }
                    Utils.VIEWEX viewItem = new Utils.VIEWEX();
                    viewItem.Create(v, bWasCreatedByPlugin, viewTitle);
                    ViewList.Add(viewItem);
                }
            }
            else if (settings.exportViews == PririRia.AppSettings.eExportViews.specified)
            {
                bool bFoundView = false;
                foreach (Element e in new FilteredElementCollector(rvtDoc).OfClass(typeof(View)))
                {
                    View v = e as View;
                    // The name, not the title, is compared, ignoring case. The loop stops at the
                    // first match that also passes IsViewOKForExport.
                    if (v.Name.Equals(settings.exportViewName, StringComparison.CurrentCultureIgnoreCase) && IsViewOKForExport(v))
                    {
                        String viewTitle = v.Title;
                        bool bWasCreatedByPlugin = false;
                        if (settings.forceFineDetail)
                        {
                            View newView = TalrinixUtils.SetViewFineDetailLevel(rvtDoc, v);
                            if (newView != null)
                            {
                                v = newView;
                                bWasCreatedByPlugin = true;
                            }
                        }
                        Utils.VIEWEX viewItem = new Utils.VIEWEX();
                        viewItem.Create(v, bWasCreatedByPlugin, viewTitle);
                        ViewList.Add(viewItem);
                        bFoundView = true;
                        break;
                    }
                }
                // A missing view shows a dialog and fails the whole export.
                if (!bFoundView)
                {
                    Autodesk.Revit.UI.TaskDialog.Show("Talrinix Revit Addin", "Failed to find specified view to export", Autodesk.Revit.UI.TaskDialogCommonButtons.Ok);
                    return false;
                }
            }

            if (ViewList.Count == 1)
            {
                TalrinixLibInterface.VLIBShowProgress("Collecting View");
            }
            else
            {
                TalrinixLibInterface.VLIBShowProgress("Collecting " + ViewList.Count + " Views");
            }

            int lastper = 0;
            // Every listed view, whatever the mode, gets its category map built from the host
            // document's categories and the workset list.
            for (int i = 0; i < ViewList.Count; i++)
            {
                if (!TalrinixUtils.SetProgress(i, ViewList.Count, ref lastper))
                {
                    return false;
                }
                Utils.VIEWEX v = ViewList[i];
                v.CreateCategoriesHashMap(rvtDoc.Settings.Categories, ref WorksetList);

                // Only plan views have a view range; other views are not changed here.
                ViewPlan asPlanView = ViewList[i].v as ViewPlan;
                if (asPlanView != null)
                {
                    PlanViewRange planViewRange = asPlanView.GetViewRange();
                    ElementId topElementId = planViewRange.GetLevelId(PlanViewPlane.TopClipPlane);
                    ElementId botElementId = planViewRange.GetLevelId(PlanViewPlane.BottomClipPlane);
                    v.TopLevelOffset = planViewRange.GetOffset(PlanViewPlane.TopClipPlane);
                    v.BotLevelOffset = planViewRange.GetOffset(PlanViewPlane.BottomClipPlane);
                    v.TopLevel = null;
                    // A positive id names a level directly, and PlanViewRange.Current means the
                    // plan's own level. Any other special id, such as PlanViewRange.Unlimited,
                    // leaves the level null and only the offset set.
                    if (topElementId.IntegerValue > 0) // Normal level id
                    {
                        v.TopLevel = rvtDoc.GetElement(topElementId) as Level;
                    }
                    else if (topElementId == PlanViewRange.Current)
                    {
                        v.TopLevel = rvtDoc.GetElement(asPlanView.LevelId) as Level;
                    }
                    v.BotLevel = null;
                    if (botElementId.IntegerValue > 0) // Normal level id
                    {
                        v.BotLevel = rvtDoc.GetElement(botElementId) as Level;
                    }
                    else if (botElementId == PlanViewRange.Current)
                    {
                        v.BotLevel = rvtDoc.GetElement(asPlanView.LevelId) as Level;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sets VisibleInAtLeastOneView on every element from the chosen views, then removes
        /// analytic views from ViewList. An index from element id, document and link instance id to
        /// list position is built first, so each view can find its elements. With no views every
        /// element is marked visible; otherwise all start hidden, and each view's
        /// GetAllVisibleElements marks what it shows. Returns false if a view reports a cancel.
        /// </summary>
        public static bool HelperGetElementListViewVisibility(ref List<TalrinixUtils.FILTEREDELEMENT> ElementList, ref List<Utils.VIEWEX> ViewList, ref PririRia.AppSettings settings)
        {
            var elementUniqueIdToElementListIndex = new Dictionary<TalrinixUtils.kObjectId, int>();
            for (int i = 0; i < ElementList.Count; i++)
            {
                // The key includes the link instance id, so each placement of a linked element
                // maps to its own entry; Add throws if two entries share a key.
                elementUniqueIdToElementListIndex.Add(new TalrinixUtils.kObjectId(ElementList[i].Element.Id, ElementList[i].Element.Document, ElementList[i].LinkInstanceId), i);
            }
            // An empty view list means no view filtering at all.
            bool bMarkAllElementsAsVisible = ViewList.Count == 0;
            for (int i = 0; i < ElementList.Count; i++)
            {
                ElementList[i].VisibleInAtLeastOneView = bMarkAllElementsAsVisible;
            }
            for (int i = 0; i < ViewList.Count; i++)
            {
                if (!ViewList[i].GetAllVisibleElements(i, ViewList.Count, ref ElementList, ref elementUniqueIdToElementListIndex, ref settings))
                {
                    return false;
                }
            }

            // remove analytic views
            for (int i = 0; i < ViewList.Count; i++)
            {
                // Analytic views are removed only after they have marked elements, so the elements
                // they show stay visible. Decrementing i after RemoveAt checks again the entry
                // that moved into slot i.
                if (ViewList[i].IsAnalytic())
                {
                    ViewList.RemoveAt(i);
                    i--;
                }
            }
            return true;
        }


        /// <summary>
        /// Imports the file named importFileName into revitDoc. The library is started and the file
        /// opened. When geometry is requested, each imported component is created inside one
        /// transaction, and the temporary groups collected on the way become Revit groups at the
        /// end. The transaction is committed unless an exception escapes the geometry loop, in
        /// which case it is rolled back. The library is shut down and progress hidden whether or
        /// not the file opened.
        /// </summary>
        public static void HelperImport(Autodesk.Revit.ApplicationServices.Application revitApp, CRevitCommand revitCmd,
            Document revitDoc,
            Autodesk.Revit.UI.ExternalCommandData revitExternalCommandData,
            ref HashSet<TalrinixLibInterface.eComponentType> componentsToExportHashSet, PririRia.AppSettings appSettings,
            String importFileName
            )
        {
            // A null or empty name shows a dialog and returns before progress is shown or the
            // library is started.
            if (importFileName == null || importFileName.Length == 0)
            {
                TaskDialog.Show("Import Error", "The specified file to import is empty. Please enter an existing file that is supported by Talrinix and try again.",
                        TaskDialogCommonButtons.Ok);
                return;
            }

            TalrinixLibInterface.VLIBShowProgress("Talrinix Import");

            // This start pairs with the VLIBShutdown at the end of the method, which runs even if
            // the file fails to open.
            TalrinixLibInterface.VLIBInitialize();
            if (TalrinixLibInterface.VLIBBeginImport(importFileName))
            {
                int geometryWarningCount = 0;
                // bError starts true, so only a clean pass through the try clears it.
                bool bError = true;

                List<Utils.TempGroup> tempGroups = new List<Utils.TempGroup>();

                // One transaction holds the whole import, so it is committed or undone as a unit.
                Transaction importTransaction = new Transaction(revitDoc, "Talrinix Import");
                importTransaction.Start();

                try
                {
                    if (appSettings.includeGeometry)
                    {
                        TalrinixLibInterface.VLIBShowProgress("Importing Geometry...");

                        // The add-in id and the "<Sketch>" graphics style id are handed to every
                        // component. detailCurveStyleId stays null when no style has exactly that
                        // name.
                        String addInId = revitApp.ActiveAddInId.GetGUID().ToString();
                        Autodesk.Revit.DB.GraphicsStyle sketch = new FilteredElementCollector(revitDoc).OfClass(typeof(GraphicsStyle)).Cast<GraphicsStyle>().FirstOrDefault(gs => gs.Name.Equals("<Sketch>"));
                        ElementId detailCurveStyleId = null;
                        if (sketch != null)
                        {
                            detailCurveStyleId = sketch.Id;
                        }

                        int lastper = 0;
                        int importGeometryCount = TalrinixLibInterface.VLIBGetImportedComponentCount();

                        // A cancel only breaks the loop; the components made so far are still
                        // committed, not rolled back.
                        for (int i = 0; i < importGeometryCount; i++)
                        {
                            if(!TalrinixUtils.SetProgress(i, importGeometryCount, ref lastper))
                            {
                                break;
                            }
                            // Each call returns its own warning count, and the counts are summed
                            // for the report.
                            geometryWarningCount += Utils.CreateImportedComponent(i, revitDoc, detailCurveStyleId, addInId, ref tempGroups);
                        }
                    }
                    // Reached only when nothing threw, which includes the case where
                    // includeGeometry is false and no component is made.
                    bError = false;
                }
                catch (Exception)
                {
                    bError = true;
                }

                if (!bError)
                {
                    // Warnings are reported only when the import did not fail.
                    if (geometryWarningCount > 0)
                    {
                        TaskDialog.Show("Import Warnings", "Encountered " + geometryWarningCount + " warnings during geometry import.",
                            Autodesk.Revit.UI.TaskDialogCommonButtons.Ok);
                    }
                }

                if (!bError)
                {
                    if (tempGroups.Count > 0)
                    {
                        try
                        {
                            // Regenerate runs before grouping. Any exception here skips all
                            // grouping, but the transaction is still committed.
                            revitDoc.Regenerate();
                            foreach (Utils.TempGroup tempGroup in tempGroups)
                            {
                                try
                                {
                                    // Each group is made from its element ids and its type is
                                    // renamed; a failure skips only that group.
                                    var newGroup = revitDoc.Create.NewGroup(tempGroup.elementIds);
                                    newGroup.GroupType.Name = tempGroup.name;
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                    importTransaction.Commit();
                }
                else
                {
                    importTransaction.RollBack();
                }
                // EndImport runs on both the commit and the rollback path, but only when
                // BeginImport succeeded.
                TalrinixLibInterface.VLIBEndImport();
            }
            else
            {
                TaskDialog.Show("Import Error", "Failed to open the specified file. Please check the file exists and is supported by Talrinix.",
                TaskDialogCommonButtons.Ok);
            }
            TalrinixLibInterface.VLIBShutdown();
            TalrinixLibInterface.VLIBHideProgress();
        }

        /// <summary>
        /// Runs a whole export of mRevitDoc. It maps the display units and rounding for length,
        /// force, temperature, area, volume, angle, mass density and stress to library unit types,
        /// then collects document instances and elements. Inside one TransactionGroup it picks
        /// views, sets visibility, starts the library and calls HelperExportAllRevitObjects within
        /// a transaction kept only on success. Afterwards it may offer to select failed elements,
        /// and it deletes views made by GetViews. A cancel while collecting elements shows "Export
        /// aborted" and never starts the library.
        /// </summary>
        public static void HelperExport(Autodesk.Revit.ApplicationServices.Application mRevitApp, CRevitCommand mRevitCmd,
            Document mRevitDoc, Autodesk.Revit.UI.ExternalCommandData mRevitExternalCommandData,
            ref HashSet<TalrinixLibInterface.eComponentType> ComponentsToExportHashSet,
            PririRia.AppSettings settings)
        {

            TalrinixLibInterface.VLIBShowProgress("Talrinix Export");

            List<Workset> WorksetList = new List<Workset>();
            List<TalrinixUtils.FILTEREDELEMENT> ElementList = new List<TalrinixUtils.FILTEREDELEMENT>();
            List<TalrinixUtils.SOURCEDOCUMENT> DocumentList = new List<TalrinixUtils.SOURCEDOCUMENT>();
            List<Utils.VIEWEX> ViewList = new List<Utils.VIEWEX>();

            List<TalrinixUtils.SOURCEDOCUMENTINSTANCE> DocumentInstanceList = new List<TalrinixUtils.SOURCEDOCUMENTINSTANCE>();

            TalrinixLibInterface.eUnitType lengthUnitType = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType forceUnitType = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType temperatureUnitType = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType areaUnitType = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType volumeUnitType = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType angleUnitType = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType massDensityUnitType = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType stressUnitType = TalrinixLibInterface.eUnitType.None;

            int lengthRoundedDecimalPlaces = 0;
            int forceRoundedDecimalPlaces = 0;
            int temperatureRoundedDecimalPlaces = 0;
            int areaRoundedDecimalPlaces = 0;
            int volumeRoundedDecimalPlaces = 0;
            int angleRoundedDecimalPlaces = 0;
            int massDensityRoundedDecimalPlaces = 0;
            int stressRoundedDecimalPlaces = 0;

            //Extract units from Revit
            TalrinixLibInterface.eUnitType returnUnitType;
            // Fractional and decimal inches map to Inches, decimeters to Meters, and feet or any
            // unlisted unit to Feet. Example: millimetres with accuracy 1 give Millimeters and 0
            // decimal places.
            FormatOptions lengthFormatOptions = mRevitDoc.GetUnits().GetFormatOptions(UnitType.UT_Length);
            lengthRoundedDecimalPlaces = GetRevitFormatOptionsAccuracyAsDecimalPlaces(lengthFormatOptions.Accuracy);
            switch (lengthFormatOptions.DisplayUnits)
            {
                case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                case DisplayUnitType.DUT_DECIMAL_INCHES:
                    returnUnitType = TalrinixLibInterface.eUnitType.Inches;
                    break;
                case DisplayUnitType.DUT_CENTIMETERS:
                    returnUnitType = TalrinixLibInterface.eUnitType.Centimeters;
                    break;
                case DisplayUnitType.DUT_MILLIMETERS:
                    returnUnitType = TalrinixLibInterface.eUnitType.Millimeters;
                    break;
                case DisplayUnitType.DUT_METERS:
                case DisplayUnitType.DUT_DECIMETERS:
                    returnUnitType = TalrinixLibInterface.eUnitType.Meters;
                    break;
                case DisplayUnitType.DUT_DECIMAL_FEET:
                case DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
                default:
                    returnUnitType = TalrinixLibInterface.eUnitType.Feet;
                    break;
            }
            lengthUnitType = returnUnitType;
            FormatOptions forceFormatOptions = mRevitDoc.GetUnits().GetFormatOptions(UnitType.UT_Force);
            forceRoundedDecimalPlaces = GetRevitFormatOptionsAccuracyAsDecimalPlaces(forceFormatOptions.Accuracy);
            // Any force unit not listed is sent as Newtons.
            switch (forceFormatOptions.DisplayUnits)
            {
                case DisplayUnitType.DUT_KILONEWTONS:
                    returnUnitType = TalrinixLibInterface.eUnitType.KiloNewtons;
                    break;
                case DisplayUnitType.DUT_TONNES_FORCE:
                    returnUnitType = TalrinixLibInterface.eUnitType.TonneForce;
                    break;
                case DisplayUnitType.DUT_KILOGRAMS_FORCE:
                    returnUnitType = TalrinixLibInterface.eUnitType.KilogramForce;
                    break;
                case DisplayUnitType.DUT_POUNDS_FORCE:
                    returnUnitType = TalrinixLibInterface.eUnitType.PoundForce;
                    break;
                case DisplayUnitType.DUT_KIPS:
                    returnUnitType = TalrinixLibInterface.eUnitType.KiloPoundForce;
                    break;
                case DisplayUnitType.DUT_NEWTONS:
                default:
                    returnUnitType = TalrinixLibInterface.eUnitType.Newtons;
                    break;
            }
            forceUnitType = returnUnitType;
            FormatOptions temperatureFormatOptions = mRevitDoc.GetUnits().GetFormatOptions(UnitType.UT_HVAC_Temperature);
            temperatureRoundedDecimalPlaces = GetRevitFormatOptionsAccuracyAsDecimalPlaces(temperatureFormatOptions.Accuracy);
            // Temperature uses the HVAC temperature unit; anything other than Fahrenheit or Kelvin
            // becomes Celsius.
            switch (temperatureFormatOptions.DisplayUnits)
            {
                case DisplayUnitType.DUT_FAHRENHEIT:
                    returnUnitType = TalrinixLibInterface.eUnitType.Fahrenheit;
                    break;
                case DisplayUnitType.DUT_KELVIN:
                    returnUnitType = TalrinixLibInterface.eUnitType.Kelvin;
                    break;
                case DisplayUnitType.DUT_CELSIUS:
                default:
                    returnUnitType = TalrinixLibInterface.eUnitType.Celsius;
                    break;

            }
            temperatureUnitType = returnUnitType;
            FormatOptions areaFormatOptions = mRevitDoc.GetUnits().GetFormatOptions(UnitType.UT_Area);
            areaRoundedDecimalPlaces = GetRevitFormatOptionsAccuracyAsDecimalPlaces(areaFormatOptions.Accuracy);
            // Per-length area units, such as square inches per foot, are sent as the plain squared
            // unit.
            switch (areaFormatOptions.DisplayUnits)
            {
                case DisplayUnitType.DUT_SQUARE_METERS:
                    returnUnitType = TalrinixLibInterface.eUnitType.Meters2;
                    break;
                case DisplayUnitType.DUT_SQUARE_INCHES:
                case DisplayUnitType.DUT_SQUARE_INCHES_PER_FOOT:
                    returnUnitType = TalrinixLibInterface.eUnitType.Inches2;
                    break;
                case DisplayUnitType.DUT_SQUARE_CENTIMETERS:
                case DisplayUnitType.DUT_SQUARE_CENTIMETERS_PER_METER:
                    returnUnitType = TalrinixLibInterface.eUnitType.Centimeters2;
                    break;
                case DisplayUnitType.DUT_SQUARE_MILLIMETERS:
                case DisplayUnitType.DUT_SQUARE_MILLIMETERS_PER_METER:
                    returnUnitType = TalrinixLibInterface.eUnitType.Millimeters2;
                    break;
                case DisplayUnitType.DUT_SQUARE_FEET:
                default:
                    returnUnitType = TalrinixLibInterface.eUnitType.Feet2;
                    break;
            }
            areaUnitType = returnUnitType;
            FormatOptions volumeFormatOptions = mRevitDoc.GetUnits().GetFormatOptions(UnitType.UT_Volume);
            volumeRoundedDecimalPlaces = GetRevitFormatOptionsAccuracyAsDecimalPlaces(volumeFormatOptions.Accuracy);
            switch (volumeFormatOptions.DisplayUnits)
            {
                case DisplayUnitType.DUT_CUBIC_METERS:
                    returnUnitType = TalrinixLibInterface.eUnitType.Meters3;
                    break;
                case DisplayUnitType.DUT_CUBIC_INCHES:
                    returnUnitType = TalrinixLibInterface.eUnitType.Inches3;
                    break;
                case DisplayUnitType.DUT_CUBIC_CENTIMETERS:
                    returnUnitType = TalrinixLibInterface.eUnitType.Centimeters3;
                    break;
                case DisplayUnitType.DUT_CUBIC_MILLIMETERS:
                    returnUnitType = TalrinixLibInterface.eUnitType.Millimeters3;
                    break;
                case DisplayUnitType.DUT_CUBIC_FEET:
                default:
                    returnUnitType = TalrinixLibInterface.eUnitType.Feet3;
                    break;
            }
            volumeUnitType = returnUnitType;
            FormatOptions angleFormatOptions = mRevitDoc.GetUnits().GetFormatOptions(UnitType.UT_Angle);
            angleRoundedDecimalPlaces = GetRevitFormatOptionsAccuracyAsDecimalPlaces(angleFormatOptions.Accuracy);
            // Only radians is matched; every other angle unit is sent as Degrees.
            switch (angleFormatOptions.DisplayUnits)
            {
                default:
                    returnUnitType = TalrinixLibInterface.eUnitType.Degrees;
                    break;
                case DisplayUnitType.DUT_RADIANS:
                    returnUnitType = TalrinixLibInterface.eUnitType.Radians;
                    break;
            }
            angleUnitType = returnUnitType;
            FormatOptions massDensityFormatOptions = mRevitDoc.GetUnits().GetFormatOptions(UnitType.UT_MassDensity);
            massDensityRoundedDecimalPlaces = GetRevitFormatOptionsAccuracyAsDecimalPlaces(massDensityFormatOptions.Accuracy);
            // Density is sent as the mass unit of its numerator, for example kilograms per cubic
            // metre as Kilogram.
            switch (massDensityFormatOptions.DisplayUnits)
            {
                case DisplayUnitType.DUT_TONNES_PER_CUBIC_METER:
                    returnUnitType = TalrinixLibInterface.eUnitType.Tonne;
                    break;
                case DisplayUnitType.DUT_US_TON_PER_CUBIC_FOOT:
                    returnUnitType = TalrinixLibInterface.eUnitType.USTon;
                    break;
                case DisplayUnitType.DUT_POUNDS_PER_CUBIC_FOOT:
                    returnUnitType = TalrinixLibInterface.eUnitType.Pound;
                    break;
                case DisplayUnitType.DUT_KILOGRAMS_PER_CUBIC_METER:
                default:
                    returnUnitType = TalrinixLibInterface.eUnitType.Kilogram;
                    break;
            }
            massDensityUnitType = returnUnitType;
            FormatOptions stressFormatOptions = mRevitDoc.GetUnits().GetFormatOptions(UnitType.UT_Stress);
            stressRoundedDecimalPlaces = GetRevitFormatOptionsAccuracyAsDecimalPlaces(stressFormatOptions.Accuracy);
            // Stress units not listed fall back to Pascals.
            switch (stressFormatOptions.DisplayUnits)
            {
                case DisplayUnitType.DUT_KIPS_PER_SQUARE_INCH:
                    returnUnitType = TalrinixLibInterface.eUnitType.KipPerInch2;
                    break;
                case DisplayUnitType.DUT_KILONEWTONS_PER_SQUARE_CENTIMETER:
                    returnUnitType = TalrinixLibInterface.eUnitType.KiloNewtonsPerCentimeter2;
                    break;
                case DisplayUnitType.DUT_KILONEWTONS_PER_SQUARE_MILLIMETER:
                    returnUnitType = TalrinixLibInterface.eUnitType.KiloNewtonsPerMillimeter2;
                    break;
                case DisplayUnitType.DUT_NEWTONS_PER_SQUARE_MILLIMETER:
                    returnUnitType = TalrinixLibInterface.eUnitType.NewtonsPerMillimeter2;
                    break;
                case DisplayUnitType.DUT_KIPS_PER_SQUARE_FOOT:
                    returnUnitType = TalrinixLibInterface.eUnitType.KipPerFoot2;
                    break;
                case DisplayUnitType.DUT_KILOGRAMS_FORCE_PER_SQUARE_METER:
                    returnUnitType = TalrinixLibInterface.eUnitType.KilogramForcePerMeter2;
                    break;
                case DisplayUnitType.DUT_POUNDS_FORCE_PER_SQUARE_FOOT:
                    returnUnitType = TalrinixLibInterface.eUnitType.PoundsForcePerFoot2;
                    break;
                case DisplayUnitType.DUT_POUNDS_FORCE_PER_SQUARE_INCH:
                    returnUnitType = TalrinixLibInterface.eUnitType.PoundsForcePerInch2;
                    break;
                case DisplayUnitType.DUT_TONNES_FORCE_PER_SQUARE_METER:
                    returnUnitType = TalrinixLibInterface.eUnitType.TonneForcePerMeter2;
                    break;
                case DisplayUnitType.DUT_KILONEWTONS_PER_SQUARE_METER:
                    returnUnitType = TalrinixLibInterface.eUnitType.KiloNewtonsPerMeter2;
                    break;
                case DisplayUnitType.DUT_MEGANEWTONS_PER_SQUARE_METER:
                    returnUnitType = TalrinixLibInterface.eUnitType.MegaNewtonsPerMeter2;
                    break;
                case DisplayUnitType.DUT_KILOPASCALS:
                    returnUnitType = TalrinixLibInterface.eUnitType.KiloPascals;
                    break;
                case DisplayUnitType.DUT_MEGAPASCALS:
                    returnUnitType = TalrinixLibInterface.eUnitType.MegaPascals;
                    break;
                case DisplayUnitType.DUT_BARS:
                    returnUnitType = TalrinixLibInterface.eUnitType.Bar;
                    break;
                case DisplayUnitType.DUT_ATMOSPHERES:
                    returnUnitType = TalrinixLibInterface.eUnitType.Atmospheres;
                    break;
                default:
                    returnUnitType = TalrinixLibInterface.eUnitType.Pascals;
                    break;
            }
            stressUnitType = returnUnitType;

            // Once bResult is false, every later stage is skipped; cancels set it, and so does a
            // failed GetViews.
            bool bResult = true;

            // Do the callups to get the document sources and elements
            HelperGetAllDocuments(mRevitExternalCommandData.Application.Application, mRevitDoc, settings.includeLinkedFiles, ref DocumentList, ref DocumentInstanceList, settings.considerSurveyPointAndTrueNorth);
            // Element collection fills the instance list built just above, which every later step
            // indexes; a cancel here ends at the "Export aborted" dialog.
            if (!HelperGetAllDocumentElements(ref DocumentInstanceList, ref ElementList))
            {
                bResult = false;
            }

            // Create a list of all input worksets.
            if (bResult)
            {
                // Only user worksets of the host document are listed; the worksets of links are
                // not added.
                foreach (Workset workset in new FilteredWorksetCollector(mRevitDoc))
                {
                    if (workset.Kind == WorksetKind.UserWorkset)
                    {
                        WorksetList.Add(workset);
                    }
                }
                // Every change made to the document during the export happens inside this group,
                // which is committed at the end.
                using (TransactionGroup tg = new TransactionGroup(mRevitDoc, "Talrinix Export"))
                {
                    if (tg.Start() == TransactionStatus.Started)
                    {
                        //Build ViewList and do preliminary setup
                        if (!GetViews(mRevitDoc, ref ViewList, ref WorksetList, ref settings))
                        {
                            bResult = false;
                        }


                        // Refine the list of elements based on view visibility and overrides
                        if (bResult && !HelperGetElementListViewVisibility(ref ElementList, ref ViewList, ref settings))
                        {
                            bResult = false;
                        }

                        // Export to Talrinix
                        if (bResult)
                        {
                            // The library starts only after views and visibility have succeeded,
                            // and VLIBShutdown below closes it on every path that reaches here.
                            TalrinixLibInterface.VLIBInitialize();

                            // Get document attributes
                            String filename = null;
                            String author = null;
                            String orgName = null;
                            String orgDesc = null;
                            String clientName = null;
                            String projectName = null;
                            String projectNumber = null;
                            String buildingName = null;
                            String projectAddress = null;
                            String projectStatus = null;

                            // Each property is read in its own try, so one that throws leaves only
                            // that value null.
                            try
                            {
                                filename = mRevitDoc.PathName;
                            }
                            catch { }
                            try
                            {
                                author = mRevitDoc.ProjectInformation.Author;
                            }
                            catch { }
                            try
                            {
                                orgName = mRevitDoc.ProjectInformation.OrganizationName;
                            }
                            catch { }
                            try
                            {
                                orgDesc = mRevitDoc.ProjectInformation.OrganizationDescription;
                            }
                            catch { }
                            try
                            {
                                clientName = mRevitDoc.ProjectInformation.ClientName;
                            }
                            catch { }
                            try
                            {
                                projectName = mRevitDoc.ProjectInformation.Name;
                            }
                            catch { }
                            try
                            {
                                projectNumber = mRevitDoc.ProjectInformation.Number;
                            }
                            catch { }
                            try
                            {
                                buildingName = mRevitDoc.ProjectInformation.BuildingName;
                            }
                            catch { }
                            try
                            {
                                projectAddress = mRevitDoc.ProjectInformation.Address;
                            }
                            catch { }
                            try
                            {
                                projectStatus = mRevitDoc.ProjectInformation.Status;
                            }
                            catch { }

                            // Null and empty values are all passed on as empty strings.
                            if (filename == null || filename.Length == 0)
                            {
                                filename = "";
                            }
                            if (author == null || author.Length == 0)
                            {
                                author = "";
                            }
                            if (orgName == null || orgName.Length == 0)
                            {
                                orgName = "";
                            }
                            if (orgDesc == null || orgDesc.Length == 0)
                            {
                                orgDesc = "";
                            }
                            if (clientName == null || clientName.Length == 0)
                            {
                                clientName = "";
                            }
                            if (projectName == null || projectName.Length == 0)
                            {
                                projectName = "";
                            }
                            if (projectNumber == null || projectNumber.Length == 0)
                            {
                                projectNumber = "";
                            }
                            if (buildingName == null || buildingName.Length == 0)
                            {
                                buildingName = "";
                            }
                            if (projectAddress == null || projectAddress.Length == 0)
                            {
                                projectAddress = "";
                            }
                            if (projectStatus == null || projectStatus.Length == 0)
                            {
                                projectStatus = "";
                            }

                            // Project data, unit choices, rounding places, and the thread,
                            // circle-section, memory and compaction settings must be set before
                            // the export begins.
                            TalrinixLibInterface.VLIBSetOptions(author, orgName, orgDesc, clientName,
                                    projectName, projectNumber, buildingName, projectAddress, projectStatus,
                                    lengthUnitType, forceUnitType, temperatureUnitType, areaUnitType, volumeUnitType, angleUnitType, massDensityUnitType, stressUnitType,
                                    lengthRoundedDecimalPlaces, forceRoundedDecimalPlaces, temperatureRoundedDecimalPlaces, areaRoundedDecimalPlaces, volumeRoundedDecimalPlaces, angleRoundedDecimalPlaces, massDensityRoundedDecimalPlaces, stressRoundedDecimalPlaces,
                                    settings.revitThreadCount, settings.detectCircleSections, settings.lowMemoryMode, settings.autoCompact
                                    );

                            // Only the host's file name is passed, without its folder.
                            TalrinixLibInterface.VLIBBeginAPIExport(Path.GetFileName(mRevitDoc.PathName));

                            List<Element> ElementsToHighlight = new List<Element>();

                            bool bExportError = false;
                            // Changes made while exporting live in this transaction, which is
                            // committed only when HelperExportAllRevitObjects returns true.
                            Transaction subTransaction = new Transaction(mRevitDoc);
                            subTransaction.Start("Exporting all elements");
                            try
                            {
                                if (HelperExportAllRevitObjects(mRevitApp, mRevitCmd, mRevitApp, ref ElementsToHighlight, ComponentsToExportHashSet, DocumentInstanceList, ref ElementList, ref ViewList, ref settings))
                                {
                                    subTransaction.Commit();
                                }
                                else
                                {
                                    bResult = false;
                                }
                            }
                            catch
                            {
                                // Any exception from the export marks an error, and the
                                // transaction is then rolled back below.
                                bExportError = true;
                            }


                            // The rollback covers both a cancel, which is a false return, and an
                            // exception.
                            if (bResult == false || bExportError == true)
                            {
                                subTransaction.RollBack();
                            }

                            // The output file is kept unless the user answers No to the matching
                            // question; after full success no question is asked.
                            bool bKeepFileRegardlessOfSuccess = true;

                            if (bResult == false)
                            {
                                if (Autodesk.Revit.UI.TaskDialog.Show("Talrinix Export", "Export aborted early. Attempt to open partial export?", Autodesk.Revit.UI.TaskDialogCommonButtons.Yes | Autodesk.Revit.UI.TaskDialogCommonButtons.No) == Autodesk.Revit.UI.TaskDialogResult.No)
                                {
                                    bKeepFileRegardlessOfSuccess = false;
                                }
                            }

                            if (bExportError == true)
                            {
                                if (Autodesk.Revit.UI.TaskDialog.Show("Talrinix Export", "Export failed. Attempt to open anyway?", Autodesk.Revit.UI.TaskDialogCommonButtons.Yes | Autodesk.Revit.UI.TaskDialogCommonButtons.No) == Autodesk.Revit.UI.TaskDialogResult.No)
                                {
                                    bKeepFileRegardlessOfSuccess = false;
                                }
                            }

                            // The keep flag decides whether the library keeps the file when the
                            // export ends.
                            TalrinixLibInterface.VLIBEndAPIExport(bKeepFileRegardlessOfSuccess);


                            TalrinixLibInterface.VLIBShutdown();


                            // The failure list is offered only when no exception occurred, and it
                            // shows at most ten names. Example: 13 failures list the first 10
                            // names followed by "  - ...".
                            if (bExportError == false && ElementsToHighlight.Count > 0)
                            {
                                String description = "Failed to export " + ElementsToHighlight.Count + " object(s). Do you wish to select them in a 3d view?\n\n";
                                int max = Math.Min(10, ElementsToHighlight.Count);
                                for (int i = 0; i < max; i++)
                                {
                                    description += "  - " + ElementsToHighlight[i].Name + "\n";
                                }
                                if (max < ElementsToHighlight.Count)
                                {
                                    description += "  - ...";
                                }
                                if (Autodesk.Revit.UI.TaskDialog.Show("Talrinix Export", description, Autodesk.Revit.UI.TaskDialogCommonButtons.Yes | Autodesk.Revit.UI.TaskDialogCommonButtons.No) == Autodesk.Revit.UI.TaskDialogResult.Yes)
                                {
                                    List<ElementId> highlightElementIds = new List<ElementId>();
                                    foreach (Element element in ElementsToHighlight)
                                    {
                                        highlightElementIds.Add(element.Id);
                                    }
                                    Autodesk.Revit.UI.UIDocument uiDoc = mRevitExternalCommandData.Application.ActiveUIDocument;
                                    // The default 3D view is made active before ShowElements and
                                    // the selection, so the failed elements are shown and selected
                                    // in 3D.
                                    uiDoc.ActiveView = TalrinixUtils.GetDefault3DView(mRevitDoc);
                                    uiDoc.ShowElements(highlightElementIds);
                                    uiDoc.Selection.SetElementIds(highlightElementIds);
                                }
                            }
                        }

                        // Restore view options if required
                        Transaction restoreTransaction = new Transaction(mRevitDoc);
                        // This cleanup runs whenever the group started, even after a failure. It
                        // deletes only the views flagged as created by GetViews, and a failed
                        // delete is ignored.
                        restoreTransaction.Start("Increase current view detail");

                        for (int i = 0; i < ViewList.Count; i++)
                        {
                            if (ViewList[i].WasCreatedByPlugin)
                            {
                                try
                                {
                                    mRevitDoc.Delete(ViewList[i].v.Id);
                                }
                                catch { }
                            }
                        }

                        restoreTransaction.Commit();

                        // Committing the group keeps the changes of the transactions committed
                        // inside it.
                        tg.Commit();
                    }
                    else
                    {
                        // If the group cannot start, no view is chosen and nothing is exported.
                        Autodesk.Revit.UI.TaskDialog.Show("Talrinix Export", "Failed to start export.", Autodesk.Revit.UI.TaskDialogCommonButtons.Ok);
                    }
                }
            }
            else
            {
                Autodesk.Revit.UI.TaskDialog.Show("Talrinix Export", "Export aborted", Autodesk.Revit.UI.TaskDialogCommonButtons.Ok);
            }
            // Progress is hidden on every path that reaches the end of the method.
            TalrinixLibInterface.VLIBHideProgress();
        }



        /// <summary>
        /// Stores the command data, application and active document for the dialog methods and
        /// hooks rvtDoc_DocumentClosing to that document. It must run before ShowExportDialog or
        /// ShowImportDialog.
        /// </summary>
        public void Initialize(Autodesk.Revit.UI.ExternalCommandData application, ref String message, Autodesk.Revit.DB.ElementSet elements)
        {
            mExternalCommandData = application;
            mApplication = application.Application.Application;
            mDocument = application.Application.ActiveUIDocument.Document;
            // Shuts the export library down if the document closes. The handler is removed first,
            // so each run leaves one.
            mDocument.DocumentClosing -= rvtDoc_DocumentClosing;
            mDocument.DocumentClosing += new EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs>(rvtDoc_DocumentClosing);
        }
        /// <summary>
        /// Opens the export dialog modally with the document, application and command data stored
        /// by Initialize.
        /// </summary>
        public void ShowExportDialog()
        {
            PririRiaExportDialog form = new PririRiaExportDialog(null, mDocument, mApplication, mExternalCommandData);
            form.ShowDialog();
        }
        /// <summary>
        /// Opens the import dialog modally with the same stored values.
        /// </summary>
        public void ShowImportDialog()
        {
            PririRiaImportDialog form = new PririRiaImportDialog(null, mDocument, mApplication, mExternalCommandData);
            form.ShowDialog();
        }
        /// <summary>
        /// Static, so the same delegate can be removed and added again by Initialize. It shuts the
        /// library down when the hooked document closes, whether or not an export is running.
        /// </summary>
        public static void rvtDoc_DocumentClosing(object obj, EventArgs args)
        {
            TalrinixLibInterface.VLIBShutdown();
        }
    }
}
