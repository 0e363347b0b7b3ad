/*
 * Exports a Revit document, with its loaded links if asked, through the static
 * TalrinixLibInterface calls. It also imports a file back into the document and opens the export,
 * import and issue dialogs. HelperExport maps the project's unit formats, then runs in order:
 * HelperGetAllDocuments lists one instance per host or link placement,
 * HelperGetAllDocumentElements filters and classifies elements, GetViews and
 * HelperGetElementListViewVisibility mark which elements a chosen view shows, and
 * HelperExportAllRevitObjects sends scenes, levels, loads and geometry. The host instance sits at
 * index 0, and each element's DocumentIndex points into that instance list. Instance methods share
 * the context Initialize stores and one static issue-manager dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using Autodesk;
using System.Diagnostics;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB.Events;
using System.Linq;
using System.Windows.Media;
using System.Windows.Forms;

namespace PririRia
{
    /// <summary>
    /// Holds the external command context for the dialog entry points. Initialize must run first,
    /// because ShowIssuesManager, ShowExportDialog, ShowImportDialog and PerformClearIssues read
    /// the document, application and command data it stores. The export and import helpers are
    /// static and take their context as parameters instead of reading these fields.
    /// </summary>
    public class CRevitCommand
    {
        public ExternalCommandData mExternalCommandData;
        Autodesk.Revit.ApplicationServices.Application mApplication;
        Autodesk.Revit.DB.Document mDocument;
        /// <summary>
        /// Static, so it is shared by every CRevitCommand and at most one issue manager is tracked
        /// per process. Null means no dialog is open: ShowIssuesManager sets it,
        /// OnIssuesManagerFormClosed clears it, and OnIdling reads it.
        /// </summary>
        static PririRiaIssueManagerDialog IssuesManagerDlg = null;

        /// <summary>
        /// Adapts a raw window handle to IWin32Window so a WinForms dialog can take the Revit main
        /// window as its owner; ShowIssuesManager builds one from the process's main window handle
        /// when that handle is non-zero.
        /// </summary>
        public class JtWindowHandle : IWin32Window
        {
            IntPtr _hwnd;

            public JtWindowHandle(IntPtr h)
            {
                _hwnd = h;
            }
            public IntPtr Handle
            {
                get { return _hwnd; }
            }
        }


        /// <summary>
        /// Passes each idle event on to the open issue manager. While IssuesManagerDlg is null the
        /// call does nothing, so the handler can stay attached after the dialog has closed.
        /// </summary>
        public void OnIdling(object sender, IdlingEventArgs e)
        {
            if (IssuesManagerDlg != null)
            {
                IssuesManagerDlg.OnIdling();
            }
        }

        /// <summary>
        /// Builds the two lists the export works from. mDocumentList holds each distinct document
        /// once, with refCount counting the placements added so far. mDocumentInstanceList holds
        /// one entry per placement with its display name, unique id, transform and survey data. The
        /// host is appended first to both, so with empty input lists it lands at index 0, which the
        /// link transforms below and the later steps rely on. Only links placed in the host are
        /// visited; links inside a linked document are not searched.
        /// </summary>
        static void HelperGetAllDocuments(Autodesk.Revit.ApplicationServices.Application app, Autodesk.Revit.DB.Document doc, bool bIncludeLinkedFiles, ref List<TalrinixUtils.SOURCEDOCUMENT> mDocumentList, ref List<TalrinixUtils.SOURCEDOCUMENTINSTANCE> mDocumentInstanceList, bool bExportAsTrueNorth)
        {
            {
                TalrinixUtils.SOURCEDOCUMENT t = new TalrinixUtils.SOURCEDOCUMENT();
                t.doc = doc;
                // The host counts as one placement from the start, so a link whose path matches
                // the host file finds this entry and gets a suffix; the first such link is named
                // with " #2".
                t.refCount = 1;
                mDocumentList.Add(t);
            }
            {
                TalrinixUtils.SOURCEDOCUMENTINSTANCE t = new TalrinixUtils.SOURCEDOCUMENTINSTANCE();

                t.doc = doc;
                t.linkInstance = null;
                t.Name = Path.GetFileName(doc.PathName);
                // The host is identified by a document-level id from TalrinixUtils, while each
                // link placement uses its link instance's UniqueId, so two placements of one file
                // get distinct ids.
                t.RevitDocumentUniqueId = TalrinixUtils.GetDocumentUniqueId(doc);
                // Scene ids stay 0 here; HelperExportAllRevitObjects fills them in when it creates
                // one scene per instance.
                t.TalrinixSceneId = 0;
                // With true-north export the host instance takes the inverse of the active project
                // location's total transform, and keeps the survey point, project base point and
                // angle that TalrinixUtils reports for the host.
                if (bExportAsTrueNorth)
                {
                    double survey_angle;
                    XYZ survey_pos, project_base_point;
                    // The survey point, project base point and survey angle are read from the host
                    // document and stored unchanged on the host entry; links map theirs through a
                    // combined transform further down.
                    TalrinixUtils.GetSurveyAndProjectBasePoint(doc, out survey_pos, out project_base_point, out survey_angle);

                    XYZ internalOrigin = new XYZ(0, 0, 0);
                    Autodesk.Revit.DB.ProjectLocation activeProjectLocation = doc.ActiveProjectLocation;
                    ProjectPosition pos = activeProjectLocation.GetProjectPosition(internalOrigin);
                    Autodesk.Revit.DB.Transform locationTransform = activeProjectLocation.GetTransform();
                    Autodesk.Revit.DB.Transform totalTransform = activeProjectLocation.GetTotalTransform();

                    t.transform = Autodesk.Revit.DB.Transform.CreateRotation(new XYZ(0, 0, 1), pos.Angle);
                    t.transform.Origin = new XYZ(pos.EastWest, pos.NorthSouth, pos.Elevation);
                    t.transform = totalTransform.Inverse;
                    t.SurveyPoint = survey_pos;
                    t.ProjectBasePoint = project_base_point;
                    t.ProjectBasePointAngle = survey_angle;
                }
                else
                {
                    // Without true north the host stays in internal coordinates: identity
                    // transform, survey and base points at the origin and a zero angle. Every link
                    // transform is built on top of this host transform, so links follow the same
                    // choice.
                    t.transform = Autodesk.Revit.DB.Transform.Identity;
                    t.SurveyPoint = new XYZ(0, 0, 0);
                    t.ProjectBasePoint = new XYZ(0, 0, 0);
                    t.ProjectBasePointAngle = 0.0;
                }
                mDocumentInstanceList.Add(t);
            }

            // Every element in the Revit links category is checked, but only RevitLinkInstance
            // elements whose linked document is loaded, meaning GetLinkDocument returns non-null,
            // produce entries; unloaded links are passed over without a message.
            if (bIncludeLinkedFiles)
            {
                FilteredElementCollector linksCollector = new FilteredElementCollector(doc);
                linksCollector.OfCategory(BuiltInCategory.OST_RvtLinks);

                if (linksCollector != null)
                {
                    foreach (Element current in linksCollector)
                    {
                        if (current is RevitLinkInstance)
                        {
                            RevitLinkInstance curr = current as RevitLinkInstance;
                            if (curr != null)
                            {
                                Autodesk.Revit.DB.Document link_doc = curr.GetLinkDocument();
                                if (link_doc != null)
                                {
                                    // Linear search by path name ignoring case, so every placement
                                    // of one link file shares a single SOURCEDOCUMENT entry.
                                    // Example: two instances of B.rvt give one document entry and
                                    // the instance names B.rvt and B.rvt #2.
                                    int doc_indx = -1;
                                    for (int i = 0; i < mDocumentList.Count; i++)
                                    {
                                        if (link_doc.PathName.Equals(mDocumentList[i].doc.PathName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            doc_indx = i;
                                            break;
                                        }
                                    }
                                    if (doc_indx == -1)
                                    {
                                        // doc_indx now names the entry about to be appended. Its
                                        // refCount starts at 0 and is raised only after an
                                        // instance entry is actually added, so a link whose
                                        // transforms come back null still leaves a document entry
                                        // with no instances.
                                        doc_indx = mDocumentList.Count;

                                        {
                                            TalrinixUtils.SOURCEDOCUMENT t = new TalrinixUtils.SOURCEDOCUMENT();
                                            t.doc = link_doc;
                                            t.refCount = 0;
                                            mDocumentList.Add(t);
                                        }
                                    }
                                    Autodesk.Revit.DB.Transform linkTransform = curr.GetTransform();
                                    Autodesk.Revit.DB.Transform instTransform = curr.GetTotalTransform();
                                    // Both the link's own transform and its total transform must
                                    // be present; otherwise no instance entry is made and the
                                    // document's refCount stays as it was.
                                    if (linkTransform != null && instTransform != null)
                                    {
                                        XYZ internalOrigin = new XYZ(0, 0, 0);

                                        // The link's project position at its internal origin
                                        // supplies the angle and east-west, north-south and
                                        // elevation offsets used for its survey data below.
                                        ProjectPosition pos = link_doc.ActiveProjectLocation.GetProjectPosition(internalOrigin);
                                        double survey_angle;
                                        XYZ survey_pos, project_base_point;
                                        TalrinixUtils.GetSurveyAndProjectBasePoint(link_doc, out survey_pos, out project_base_point, out survey_angle);

                                        TalrinixUtils.SOURCEDOCUMENTINSTANCE t = new TalrinixUtils.SOURCEDOCUMENTINSTANCE();
                                        t.doc = link_doc;
                                        t.linkInstance = curr;
                                        t.Name = Path.GetFileName(link_doc.PathName);
                                        // The first placement of a file keeps the bare file name;
                                        // later ones get " #n" where n is refCount plus one.
                                        // Example: with refCount 2 the third placement of B.rvt is
                                        // named B.rvt #3. These names key the model map in
                                        // HelperExportAllRevitObjects, so distinct names give
                                        // distinct model records.
                                        if (mDocumentList[doc_indx].refCount > 0)
                                        {
                                            t.Name += " #" + (1 + mDocumentList[doc_indx].refCount);
                                        }
                                        t.RevitDocumentUniqueId = curr.UniqueId;
                                        t.TalrinixSceneId = 0;
                                        // Geometry from the link is mapped first by the link
                                        // instance transform and then by the host instance's
                                        // transform at index 0, which is why the host must be
                                        // added before any link.
                                        t.transform = (mDocumentInstanceList[0].transform * linkTransform);

                                        // effective_transform is the link's own project position:
                                        // a rotation about Z by its angle, with the origin moved
                                        // to its east-west, north-south and elevation values. It
                                        // serves only the survey and base point maths below, not
                                        // the element transform stored above.
                                        Autodesk.Revit.DB.Transform effective_transform = Autodesk.Revit.DB.Transform.CreateRotation(new XYZ(0, 0, 1), pos.Angle);
                                        effective_transform.Origin = new XYZ(pos.EastWest, pos.NorthSouth, pos.Elevation);  // At least according to Revit, no need to take account of Angle Sine/Cos values 

                                        // The *= operator builds a new Transform and rebinds
                                        // linkTransform, so t.transform computed above keeps the
                                        // unadjusted link transform, while the combined transform
                                        // below also removes the link's own project position.
                                        linkTransform *= effective_transform.Inverse;
                                        Autodesk.Revit.DB.Transform total_effective_transform = mDocumentInstanceList[0].transform * linkTransform;
                                        // The link's survey point and project base point, read in
                                        // its own coordinates, are mapped into the host frame
                                        // through the combined transform.
                                        t.SurveyPoint = total_effective_transform.OfPoint(survey_pos);
                                        t.ProjectBasePoint = total_effective_transform.OfPoint(project_base_point);

                                        // The rotation of the combined transform is read as the
                                        // signed angle from the X axis to its image, projected
                                        // onto the XY plane. Vector.AngleBetween returns degrees
                                        // between -180 and 180, which are turned to radians and
                                        // negated. Example: an image of (0, 1, 0) gives 90
                                        // degrees, pi/2 radians, stored as -pi/2.
                                        XYZ basis = new XYZ(1, 0, 0);
                                        XYZ after_transform = total_effective_transform.OfVector(basis);
                                        System.Windows.Vector start = new System.Windows.Vector(basis.X, basis.Y);
                                        System.Windows.Vector end = new System.Windows.Vector(after_transform.X, after_transform.Y);
                                        double angle_between = System.Windows.Vector.AngleBetween(start, end);
                                        angle_between = angle_between * Math.PI / 180.0;   // Convert to radians

                                        t.ProjectBasePointAngle = -angle_between;
                                        mDocumentInstanceList.Add(t);
                                        // The document entry is read, its count raised and written
                                        // back to the list, so the next placement of the same file
                                        // gets the next suffix.
                                        TalrinixUtils.SOURCEDOCUMENT updated_source_doc = mDocumentList[doc_indx];
                                        updated_source_doc.refCount++;
                                        mDocumentList[doc_indx] = updated_source_doc;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends to ElementList each element of one instance's document that
        /// Utils.ClassifyElement supports, tagged with the instance index, its transform and its
        /// link instance id. Elements with a category first pass filters that drop internal and
        /// invalid categories, analytical items other than loads, and issue elements. Returns false
        /// as soon as TalrinixUtils.SetProgress returns false, leaving the records appended so far
        /// in the list; otherwise true.
        /// </summary>
        static bool HelperGetDocumentElements(int docIndex, int docCount, Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.Transform transform, TalrinixUtils.SOURCEDOCUMENTINSTANCE DocumentInstance, ref List<TalrinixUtils.FILTEREDELEMENT> ElementList)
        {

            // Progress text numbers documents from 1. Example: docIndex 1 with docCount 3 gives
            // "Collecting elements from document 2/3", while a single document gets no counter.
            string msg = (docCount == 1) ? "Collecting elements from document" : ("Collecting elements from document " + (1 + docIndex) + "/" + docCount);
            string msg2 = (docCount == 1) ? "Classifying elements from document" : ("Classifying elements from document " + (1 + docIndex) + "/" + docCount);

            // This is InvalidElementId when no design option is active; it is compared with each
            // element's option when the hidden flag is set below.
            ElementId active_design_option = DesignOption.GetActiveDesignOptionId(doc);

            List<Element> docElements = TalrinixUtils.GetAllModelElements(doc, msg);
            int progress_percent = 0;

            // The progress text switches from collecting to classifying once
            // TalrinixUtils.GetAllModelElements has returned the full element list.
            TalrinixLibInterface.VLIBShowProgress(msg2);

            for (int i = 0; i < docElements.Count; i++)
            {
                // The percentage is kept between calls in progress_percent; a false return ends
                // collection for this document and, through the caller, for the whole export.
                if (!TalrinixUtils.SetProgress(i, docElements.Count, ref progress_percent))
                {
                    return false;
                }

                Element curr = docElements[i];
                // Elements with no category skip every filter below and go straight to
                // classification.
                if (curr.Category != null)
                {
                    // A Group that is not itself inside another group also skips the category
                    // filters; every other categorized element must pass them.
                    if (!((curr.GetType() == typeof(Group)) && (curr.GroupId == ElementId.InvalidElementId)))
                    {
                        if (curr.Category.CategoryType == CategoryType.Internal || curr.Category.CategoryType == CategoryType.Invalid)
                        {
                            continue;
                        }
                        // Of the analytical model category only point, line and area loads are
                        // kept; every other analytical element is dropped before classification.
                        if (curr.Category.CategoryType == CategoryType.AnalyticalModel)
                        {
                            Type eltype = curr.GetType();
                            if (eltype != typeof(Autodesk.Revit.DB.Structure.PointLoad) &&
                                eltype != typeof(Autodesk.Revit.DB.Structure.LineLoad) &&
                                eltype != typeof(Autodesk.Revit.DB.Structure.AreaLoad))
                            {
                                continue;
                            }
                        }
                        // Issue elements, as TalrinixUtils.IsIssueElement judges them, are left
                        // out of the export; PerformClearIssues deletes the same kind of element.
                        if (TalrinixUtils.IsIssueElement(curr))
                        {
                            continue;
                        }
                    }
                }

                // Classification decides both whether the element is recorded and which exporter
                // HelperExportAllRevitObjects later picks; Unsupported elements are not recorded
                // at all.
                TalrinixLibInterface.eComponentType componentType = Utils.ClassifyElement(curr);
                if (componentType != TalrinixLibInterface.eComponentType.Unsupported)
                {
                    // Elements in the main model have no design option and get InvalidElementId,
                    // which keeps them from being flagged hidden below.
                    ElementId element_design_option = (curr.DesignOption != null) ? (curr.DesignOption).Id : ElementId.InvalidElementId;

                    TalrinixUtils.FILTEREDELEMENT fe = new TalrinixUtils.FILTEREDELEMENT();
                    fe.Element = curr;
                    // Host elements carry InvalidElementId as link id; together with the element
                    // id and document this forms the key HelperGetElementListViewVisibility uses
                    // to find a record.
                    fe.LinkInstanceId = (DocumentInstance.linkInstance != null) ? DocumentInstance.linkInstance.Id : ElementId.InvalidElementId;
                    fe.ObjectClass = componentType;
                    fe.Transform = transform;
                    fe.DocumentIndex = docIndex;
                    // Visibility starts false until HelperGetElementListViewVisibility runs, and
                    // the object id starts at 0; the scene id is stamped onto each record later in
                    // HelperExportAllRevitObjects through DocumentIndex.
                    fe.VisibleInAtLeastOneView = false;
                    fe.TopLevel = null;
                    fe.BotLevel = null;
                    fe.TalrinixObjectId = 0;
                    // An element counts as hidden only while a design option is active and the
                    // element belongs to some other option; the main model stays visible.
                    fe.IsHiddenByActiveDesignOption = (active_design_option != ElementId.InvalidElementId) && (element_design_option != ElementId.InvalidElementId) && (active_design_option != element_design_option);

                    // The record goes to GetElementLevels by ref with TopLevel and BotLevel still
                    // null, and is appended only afterwards, so the list holds whatever levels
                    // that call set.
                    Utils.GetElementLevels(ref fe);
                    ElementList.Add(fe);
                }
            }
            return true;
        }

        /// <summary>
        /// Collects elements for each instance in index order, so each record's DocumentIndex
        /// matches its instance's position in DocumentInstanceList. A file placed twice is
        /// collected twice, once per placement with its own transform. Stops at the first instance
        /// that returns false and reports false.
        /// </summary>
        static bool HelperGetAllDocumentElements(ref List<TalrinixUtils.SOURCEDOCUMENTINSTANCE> DocumentInstanceList, ref List<TalrinixUtils.FILTEREDELEMENT> ElementList)
        {
            for (int docIndex = 0; docIndex < DocumentInstanceList.Count; docIndex++)
            {
                if (!HelperGetDocumentElements(docIndex, DocumentInstanceList.Count, DocumentInstanceList[docIndex].doc, DocumentInstanceList[docIndex].transform, DocumentInstanceList[docIndex], ref ElementList))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends the subcategories of the load-cases category in the given document to the
        /// caller's list; items that are not Category objects are passed over. The list is not
        /// cleared first.
        /// </summary>
        static void HelperGetLoadCaseCategories(Autodesk.Revit.DB.Document document, ref List<Category> loadCaseCategories)
        {
            IEnumerator currEnum = document.Settings.Categories.get_Item(BuiltInCategory.OST_LoadCases).SubCategories.GetEnumerator();
            currEnum.Reset();
            while (currEnum.MoveNext())
            {
                Category selected = currEnum.Current as Category;
                if (selected != null)
                {
                    loadCaseCategories.Add(selected);
                }
            }
        }
        /// <summary>
        /// Linear search of the list by category id; the first match's name is returned, and an
        /// empty string when no category matches, which is then passed on as the load case's
        /// category name.
        /// </summary>
        static string HelperGetCategoryName(ElementId loadCaseCategoryId, List<Category> loadCaseCategories)
        {
            string categoryName = "";
            foreach (Category c in loadCaseCategories)
            {
                if (c.Id.Equals(loadCaseCategoryId))
                {
                    categoryName = c.Name;
                    break;
                }
            }
            return categoryName;
        }

        /// <summary>
        /// Sends everything collected to the library in a fixed order: one scene per instance,
        /// scene ids onto element records, MEP systems, materials, levels, load cases and
        /// combinations, worksets, element geometry by class, then views. Handles returned by the
        /// library are cached in the dictionaries below, which go by ref into the Utils exporters
        /// so all elements share them. Returns false when SetProgress returns false during the
        /// element or view loop; exceptions caught inside the per-item try blocks do not stop the
        /// run.
        /// </summary>
        static bool HelperExportAllRevitObjects(Autodesk.Revit.ApplicationServices.Application RevitApp, CRevitCommand Cmd, Autodesk.Revit.ApplicationServices.Application appServices, ref List<Element> ElementsToHighlight, HashSet<TalrinixLibInterface.eComponentType> ComponentsToExportHashSet, List<TalrinixUtils.SOURCEDOCUMENTINSTANCE> DocumentInstanceList, ref List<TalrinixUtils.FILTEREDELEMENT> ElementList, ref List<Utils.VIEWEX> ViewList, ref AppSettings settings)
        {
            // Level handles keyed by a value TalrinixUtils.GetElementRevitLevelId derives from a
            // level id and an instance index, so the key depends on both the level and the
            // instance it came from.
            Dictionary<long, uint> levels_hash_map = new Dictionary<long, uint>();

            // Material handles keyed by material UniqueId across all instances, so a material met
            // again, in the same or another document, reuses its first handle.
            Dictionary<string, uint> materials_hash_map = new Dictionary<string, uint>();
            // Model handles keyed by instance Name; the " #n" suffixes from HelperGetAllDocuments
            // keep repeated placements of one file apart.
            Dictionary<string, uint> models_hash_map = new Dictionary<string, uint>();
            // Workset handles keyed by WorksetId alone, so an id seen first in one document reuses
            // the cached handle when it turns up in any other document.
            Dictionary<WorksetId, uint> worksets_hash_map = new Dictionary<WorksetId, uint>();

            // The parameter and family maps are not filled here; every Utils exporter call
            // receives them by ref, so entries made for one element carry over to the next.
            Dictionary<string, uint> parameters_hash_map = new Dictionary<string, uint>();
            Dictionary<string, uint> families_hash_map = new Dictionary<string, uint>();
            Dictionary<string, uint> pipesys_hash_map = new Dictionary<string, uint>();

            // Load case handles keyed by case name, filled in the load case loop and read by
            // Utils.ExportLoad when loads are exported.
            Dictionary<string, uint> load_hash_map = new Dictionary<string, uint>();

            TalrinixLibInterface.VLIBShowProgress("Creating " + DocumentInstanceList.Count + " Models");

            // One scene per instance. The entry is read, given its scene id and written back to
            // the list; if VLIBCreateScene throws, the catch leaves TalrinixSceneId at 0 for that
            // instance.
            for (int i = 0; i < DocumentInstanceList.Count; i++)
            {
                try
                {
                    TalrinixUtils.SOURCEDOCUMENTINSTANCE instanceDoc = DocumentInstanceList[i];
                    {
                        // The instance name and unique id set by HelperGetAllDocuments become the
                        // scene's name and id, and the survey and base points pass through
                        // Utils.ConvertVector with the stored angle.
                        instanceDoc.TalrinixSceneId = TalrinixLibInterface.VLIBCreateScene(instanceDoc.Name, instanceDoc.RevitDocumentUniqueId, Utils.ConvertVector(instanceDoc.SurveyPoint), Utils.ConvertVector(instanceDoc.ProjectBasePoint), instanceDoc.ProjectBasePointAngle);
                    }
                    DocumentInstanceList[i] = instanceDoc;
                }
                catch
                {

                }
            }

            // Each element record takes the scene id of the instance its DocumentIndex points at;
            // this must follow the scene loop so the ids exist.
            for (int i = 0; i < ElementList.Count; i++)
            {
                TalrinixUtils.FILTEREDELEMENT fe = ElementList[i];
                fe.TalrinixSceneId = DocumentInstanceList[ElementList[i].DocumentIndex].TalrinixSceneId;
                ElementList[i] = fe;
            }

            TalrinixLibInterface.VLIBShowProgress("Exporting Systems");

            List<TalrinixUtils.MECHSYS> allMechanicalSystems = new List<TalrinixUtils.MECHSYS>();
            List<TalrinixUtils.ELECSYS> allElectricalSystems = new List<TalrinixUtils.ELECSYS>();
            List<TalrinixUtils.PIPESYS> allPipingSystems = new List<TalrinixUtils.PIPESYS>();

            // Systems from every instance's document are gathered into three shared lists that the
            // element loop searches for membership; a failure in one document is caught and the
            // loop goes on with the next.
            foreach (TalrinixUtils.SOURCEDOCUMENTINSTANCE instanceDoc in DocumentInstanceList)
            {
                try
                {
                    Utils.GetAllSystems(instanceDoc.doc, ref allMechanicalSystems, ref allElectricalSystems, ref allPipingSystems);
                }
                catch
                {

                }
            }

            TalrinixLibInterface.VLIBShowProgress("Exporting Materials");

            // Each material is exported inside its own try, so one failure does not stop the
            // others; a failed material is not cached and is tried again if another document lists
            // it. Example: the same material in host and link is exported once and its handle
            // reused.
            foreach (TalrinixUtils.SOURCEDOCUMENTINSTANCE instanceDoc in DocumentInstanceList)
            {
                List<Material> allMaterials = new List<Material>();
                TalrinixUtils.GetAllMaterials(instanceDoc.doc, ref allMaterials);
                foreach (Material rm in allMaterials)
                {
                    try
                    {
                        uint materialId;
                        if (!materials_hash_map.TryGetValue(rm.UniqueId, out materialId))
                        {
                            {
                                materialId = Utils.ExportMaterial(rm);
                            }
                            materials_hash_map.Add(rm.UniqueId, materialId);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            TalrinixLibInterface.VLIBShowProgress("Exporting Levels");

            for (int i = 0; i < DocumentInstanceList.Count; i++)
            {
                // Levels are sent per instance with the loop index i, which GetElementRevitLevelId
                // folds into the map key, so each placement of a linked file gets its own level
                // records.
                TalrinixUtils.SOURCEDOCUMENTINSTANCE instanceDoc = DocumentInstanceList[i];

                IEnumerable<Element> levels = new FilteredElementCollector(instanceDoc.doc).OfClass(typeof(Level)).ToElements();
                foreach (Level level in levels)
                {
                    try
                    {
                        double elevation = level.ProjectElevation;
                        if (settings.considerSurveyPointAndTrueNorth) // An accommodation for the fact that Talrinix doesn't set up at creation the survey and project positions
                        {
                            if (DocumentInstanceList.Count > 0)
                            {
                                // The levels of every instance, links included, shift by the
                                // host's project base point Z. Example: a ProjectElevation of 10
                                // with a host base point Z of 3 is sent as 13.
                                elevation += DocumentInstanceList[0].ProjectBasePoint.Z;
                            }
                        }

                        uint levelHandle = TalrinixLibInterface.VLIBCreateLevel(elevation, level.Name, level.UniqueId, instanceDoc.TalrinixSceneId, instanceDoc.RevitDocumentUniqueId);
                        {
                            long Revit_level_id = TalrinixUtils.GetElementRevitLevelId(level.Id, i);
                            // Dictionary.Add throws on a key already present; the catch below
                            // takes it, so the handle cached first for that key stays in the map.
                            levels_hash_map.Add(Revit_level_id, levelHandle);
                        }
                    }
                    catch (Exception e)
                    {
                        string m = e.Message;
                    }
                }
            }
            // All load case and combination calls sit between VLIBBeginLoadCasesAndCombinations
            // and VLIBEndLoadCasesAndCombinations.
            TalrinixLibInterface.VLIBBeginLoadCasesAndCombinations();
            TalrinixLibInterface.VLIBShowProgress("Exporting Load Cases");
            foreach (TalrinixUtils.SOURCEDOCUMENTINSTANCE instanceDoc in DocumentInstanceList)
            {
                try
                {
                    List<Category> loadCaseCategories = new List<Category>();
                    HelperGetLoadCaseCategories(instanceDoc.doc, ref loadCaseCategories);
                    IEnumerable<Element> loadCases = new FilteredElementCollector(instanceDoc.doc).OfClass(typeof(LoadCase)).ToElements();
                    foreach (LoadCase loadCase in loadCases)
                    {
                        // The category name comes from the load-case subcategories of the same
                        // document; HelperGetCategoryName gives an empty string when the case's
                        // category is not among them.
                        string loadCaseCategoryName = HelperGetCategoryName(loadCase.Category.Id, loadCaseCategories);
                        uint load_hash_value = TalrinixLibInterface.VLIBCreateLoadCase(loadCase.Name, loadCaseCategoryName, loadCase.UniqueId);
                        // A handle of 0 is treated as failure and is not cached, so loads naming
                        // that case find no entry for it.
                        if (load_hash_value > 0)
                        {
                            // Load cases are keyed by name. A later case of the same name, as in
                            // a linked model, leaves the name with the first case and the other
                            // cases of its document are still mapped.
                            if (!load_hash_map.ContainsKey(loadCase.Name))
                            {
                                load_hash_map.Add(loadCase.Name, load_hash_value);
                            }
                        }
                    }
                }
                catch
                {

                }
            }
            TalrinixLibInterface.VLIBShowProgress("Exporting Load Combinations");

            foreach (TalrinixUtils.SOURCEDOCUMENTINSTANCE instanceDoc in DocumentInstanceList)
            {
                IEnumerable<Element> loadCombinations = new FilteredElementCollector(instanceDoc.doc).OfClass(typeof(LoadCombination)).ToElements();

                foreach (LoadCombination loadCombination in loadCombinations)
                {
                    IList<LoadComponent> components = loadCombination.GetComponents();
                    // Builds a text formula of factor times case name joined by " + ". Example:
                    // factors 1.2 on DL and 1.6 on LL give "1.2*DL + 1.6*LL". Components whose id
                    // does not resolve to an element are left out, and the factor is formatted
                    // with the current culture.
                    string loadsName = "";
                    for (int i = 0; i < components.Count; i++)
                    {
                        LoadComponent component = components[i];
                        Autodesk.Revit.DB.Element loadType = instanceDoc.doc.GetElement(component.LoadCaseOrCombinationId);
                        if (loadType != null)
                        {
                            if (loadsName.Length > 0)
                            {
                                loadsName += " + ";
                            }
                            loadsName += component.Factor + "*" + loadType.Name;
                        }
                    }
                    TalrinixLibInterface.VLIBCreateLoadCombination(loadCombination.Name, loadsName, loadCombination.UniqueId);
                }
            }
            TalrinixLibInterface.VLIBEndLoadCasesAndCombinations();
            TalrinixLibInterface.VLIBShowProgress("Determining Detail Level");

            // Detail level for geometry extraction: Fine when no views are exported, otherwise the
            // highest level among the exported views, relying on ViewDetailLevel's numeric order
            // rising toward Fine. Example: one Coarse and one Medium view give Medium, unless
            // forceFineDetail then sets Fine.
            Autodesk.Revit.DB.Options options = appServices.Create.NewGeometryOptions();
            {
                if (settings.exportViews == AppSettings.eExportViews.none)
                {
                    options.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
                }
                else
                {
                    for (int i = 0; i < ViewList.Count; i++)
                    {
                        try
                        {
                            Autodesk.Revit.DB.ViewDetailLevel rvtDetailLevel = ViewList[i].v.DetailLevel;
                            if (rvtDetailLevel > options.DetailLevel)
                            {
                                options.DetailLevel = rvtDetailLevel;
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (settings.forceFineDetail)  // At this point, the views have actually been increased in detail level in Revit
                    {
                        options.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;  // Though we keep the code in, in case resetting a view's level breaks something
                    }
                }
                TalrinixLibInterface.VLIBShowProgress("Extracting Worksets");

                // One workset table per instance document; a document whose table cannot be read
                // is skipped, and the workset lookup below searches only the tables gathered here.
                List<WorksetTable> tables = new List<WorksetTable>();
                foreach (TalrinixUtils.SOURCEDOCUMENTINSTANCE instanceDoc in DocumentInstanceList)
                {
                    try
                    {
                        tables.Add(instanceDoc.doc.GetWorksetTable());
                    }
                    catch
                    {

                    }
                }
                TalrinixLibInterface.VLIBShowProgress("Exporting " + ElementList.Count + " Elements");

                int progress_percent = 0;
                // Per element the checks run in order: cancellation, the active design option
                // unless includeHidden, object validity, the component filter where null means
                // every class, and view visibility unless includeHidden. Records that fail a check
                // are left as they were.
                for (int elementIndex = 0; elementIndex < ElementList.Count; elementIndex++)
                {
                    TalrinixUtils.FILTEREDELEMENT fe = ElementList[elementIndex];

                    // Cancellation returns before the view export, and HelperExport then rolls
                    // back the export transaction.
                    if (!TalrinixUtils.SetProgress(elementIndex, ElementList.Count, ref progress_percent))
                    {
                        return false;
                    }

                    if (!settings.includeHidden)  // Check active design option
                    {
                        if (fe.IsHiddenByActiveDesignOption)
                        {
                            continue;
                        }
                    }

                    // Records whose element is no longer a valid Revit object are skipped without
                    // being added to ElementsToHighlight.
                    if (fe.Element.IsValidObject)
                    {
                        if (ComponentsToExportHashSet == null || ComponentsToExportHashSet.Contains(fe.ObjectClass))
                        {
                            if (fe.VisibleInAtLeastOneView || settings.includeHidden)
                            {
                                try
                                {
                                    TalrinixLibInterface.VLIBWaitForWriteQueue(settings.exportCacheSize_Processing, settings.exportCacheSize_FileWrite);
                                    List<uint> systems = new List<uint>();
                                    Autodesk.Revit.DB.Electrical.Wire wire;
                                    // Wires get their systems from GetMEPSystems, matched by id
                                    // against the electrical systems, each matching system added
                                    // once. Other elements are tested for membership in every
                                    // mechanical, piping and electrical system, so one element can
                                    // list several systems.
                                    if ((wire = fe.Element as Autodesk.Revit.DB.Electrical.Wire) != null)
                                    {
                                        if (wire.Document != null)
                                        {
                                            // A wire with no document gets an empty system list.
                                            IList<ElementId> allSystems = wire.GetMEPSystems();
                                            foreach (TalrinixUtils.ELECSYS system in allElectricalSystems)
                                            {
                                                foreach (ElementId sysId in allSystems)
                                                {
                                                    if (system.Id == sysId)
                                                    {
                                                        systems.Add(system.UniqueId);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (TalrinixUtils.MECHSYS mechanicalSystem in allMechanicalSystems)
                                        {
                                            if (mechanicalSystem.Elements.Contains(fe.Element))
                                            {
                                                systems.Add(mechanicalSystem.UniqueId);
                                            }
                                        }
                                        foreach (TalrinixUtils.PIPESYS pipingSystem in allPipingSystems)
                                        {
                                            if (pipingSystem.Elements.Contains(fe.Element))
                                            {
                                                systems.Add(pipingSystem.UniqueId);
                                            }
                                        }
                                        foreach (TalrinixUtils.ELECSYS electricalSystem in allElectricalSystems)
                                        {
                                            if (electricalSystem.Elements.Contains(fe.Element))
                                            {
                                                systems.Add(electricalSystem.UniqueId);
                                            }
                                        }
                                    }
                                    // On a cache miss every gathered table is searched; each table
                                    // holding a named workset for the id creates a handle, and the
                                    // last one found is kept. The result, 0 when none is found or
                                    // the name is empty, is cached, so the id is not searched
                                    // again.
                                    uint worksetHandle = 0;
                                    if (!worksets_hash_map.TryGetValue(fe.Element.WorksetId, out worksetHandle))
                                    {
                                        foreach (WorksetTable table in tables)
                                        {
                                            Workset workset = table.GetWorkset(fe.Element.WorksetId);
                                            if (workset != null)
                                            {
                                                if (workset.Name.Length > 0)
                                                {
                                                    string worksetID = "";
                                                    Guid worksetGuid = workset.UniqueId;
                                                    worksetID = workset.UniqueId.ToString();
                                                    worksetHandle = TalrinixLibInterface.VLIBCreateWorkset(workset.Name, worksetID);
                                                }
                                            }
                                        }

                                        worksets_hash_map.Add(fe.Element.WorksetId, worksetHandle);
                                    }
                                    // The model record for an instance is created on the first
                                    // exported element of that instance, so an instance with no
                                    // exported elements gets none.
                                    uint modelId = 0;
                                    TalrinixUtils.SOURCEDOCUMENTINSTANCE doc_instance = DocumentInstanceList[fe.DocumentIndex];
                                    if (!models_hash_map.TryGetValue(doc_instance.Name, out modelId))
                                    {
                                        modelId = TalrinixLibInterface.VLIBCreateDocument(doc_instance.Name, TalrinixLibInterface.eDocumentSource.Revit2021, doc_instance.RevitDocumentUniqueId);
                                        models_hash_map.Add(doc_instance.Name, modelId);
                                    }

                                    // The branches below pick a specialised exporter by class. For
                                    // scope boxes, areas and rooms, rebar and pipes, walls,
                                    // floors, columns, beams and foundations, a failed exporter
                                    // falls back to ExportElementTriangleMeshes; the rest have no
                                    // fallback, and of them only a failed load is added to
                                    // ElementsToHighlight.
                                    if (fe.ObjectClass == TalrinixLibInterface.eComponentType.BoxMarkup3D)
                                    {
                                        if (!Utils.ExportScopeBox(options, ref fe, ref levels_hash_map, ref settings, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                            if (!Utils.ExportElementTriangleMeshes(ref fe, options, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, false, true, 0, ""))
                                            {
                                            }
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.Area || fe.ObjectClass == TalrinixLibInterface.eComponentType.Room)
                                    {
                                        // Areas and rooms go through ExportSpatial, which also
                                        // receives the materials map and tessellation detail,
                                        // before any mesh fallback.
                                        if (!Utils.ExportSpatial(options, ref fe, ref levels_hash_map, ref materials_hash_map, ref settings, settings.GetRevitTessellateDetail(), fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                            if (!Utils.ExportElementTriangleMeshes(ref fe, options, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, false, true, 0, ""))
                                            {
                                            }
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.Rebar || fe.ObjectClass == TalrinixLibInterface.eComponentType.Pipe || fe.ObjectClass == TalrinixLibInterface.eComponentType.PipeInsulation)
                                    {
                                        // Rebar, pipes and pipe insulation all go through
                                        // ExportRebar before the mesh fallback.
                                        if (!Utils.ExportRebar(options, ref fe, ref levels_hash_map, ref settings, fe.ObjectClass, worksetHandle, ref materials_hash_map, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                            if (!Utils.ExportElementTriangleMeshes(ref fe, options, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, false, true, 0, ""))
                                            {
                                            }
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.RevisionCloudMarkup3D)
                                    {
                                        if (!Utils.ExportRevisionCloud(options, ref fe, ref levels_hash_map, ref settings, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.PointToPointDimension || fe.ObjectClass == TalrinixLibInterface.eComponentType.LineStripDimension)
                                    {
                                        if (!Utils.ExportDimension(options, ref fe, ref levels_hash_map, ref settings, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.TextMarkup3D)
                                    {
                                        if (!Utils.ExportTextNote(options, ref fe, ref levels_hash_map, ref settings, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.CADFile)
                                    {
                                        // CAD files also receive the two cache-size settings that
                                        // the write-queue wait uses.
                                        if (!Utils.ExportCADFile(options, ref levels_hash_map, ref materials_hash_map, ref fe, ref settings, settings.GetRevitTessellateDetail(), fe.ObjectClass, worksetHandle, settings.exportCacheSize_Processing, settings.exportCacheSize_FileWrite, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.AreaLoad || fe.ObjectClass == TalrinixLibInterface.eComponentType.LineLoad || fe.ObjectClass == TalrinixLibInterface.eComponentType.PointLoad)
                                    {
                                        // Loads use the case handles cached earlier in
                                        // load_hash_map; on failure the element goes to
                                        // ElementsToHighlight.
                                        if (!Utils.ExportLoad(ref fe, ref levels_hash_map, ref settings, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, ref load_hash_map))
                                        {
                                            ElementsToHighlight.Add(fe.Element);
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.GridLine)
                                    {
                                        if (!Utils.ExportGridLine(ref fe, ref levels_hash_map, ref settings, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.PointCloud)
                                    {
                                        if (!Utils.ExportPointCloud(ref fe, ref levels_hash_map, ref settings, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, settings.pointCloudsExportAll, settings.pointCloudsMaximumPointCount, settings.pointCloudsPointAverageDistance, ref parameters_hash_map, ref families_hash_map))
                                        {
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.Wall || fe.ObjectClass == TalrinixLibInterface.eComponentType.StructuralWall || fe.ObjectClass == TalrinixLibInterface.eComponentType.CurtainWall || fe.ObjectClass == TalrinixLibInterface.eComponentType.StructuralCurtainWall || fe.ObjectClass == TalrinixLibInterface.eComponentType.FoundationWall)
                                    {
                                        bool bExported = false;
                                        Wall wall = fe.Element as Wall;
                                        // Only a Wall whose type is neither stacked nor curtain
                                        // tries ExportWall; stacked and curtain walls, and
                                        // elements classed as walls that are not Wall objects, go
                                        // straight to the mesh export.
                                        if (wall != null && wall.WallType.Kind != WallKind.Stacked && wall.WallType.Kind != WallKind.Curtain)
                                        {
                                            if (Utils.ExportWall(RevitApp, options, ref fe, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                            {
                                                bExported = true;
                                            }
                                        }
                                        if (!bExported)
                                        {
                                            if (!Utils.ExportElementTriangleMeshes(ref fe, options, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, false, true, 0, ""))
                                            {
                                            }
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.Floor || fe.ObjectClass == TalrinixLibInterface.eComponentType.StructuralFloor || fe.ObjectClass == TalrinixLibInterface.eComponentType.FoundationFloor || fe.ObjectClass == TalrinixLibInterface.eComponentType.Ceiling || fe.ObjectClass == TalrinixLibInterface.eComponentType.Ramp)
                                    {
                                        // Ceilings and ramps are handled like floors here, going
                                        // through ExportFloor before the mesh fallback.
                                        if (!Utils.ExportFloor(options, ref fe, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                            if (!Utils.ExportElementTriangleMeshes(ref fe, options, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, false, true, 0, ""))
                                            {
                                            }
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.Column || fe.ObjectClass == TalrinixLibInterface.eComponentType.StructuralColumn)
                                    {
                                        // For columns and beams an element is highlighted only
                                        // when both the specialised exporter and the mesh fallback
                                        // fail.
                                        if (!Utils.ExportColumn(Cmd, options, ref fe, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                            if (!Utils.ExportElementTriangleMeshes(ref fe, options, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, false, true, 0, ""))
                                            {
                                                ElementsToHighlight.Add(fe.Element);
                                            }
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.Beam || fe.ObjectClass == TalrinixLibInterface.eComponentType.StructuralBeam || fe.ObjectClass == TalrinixLibInterface.eComponentType.Brace)
                                    {
                                        if (!Utils.ExportBeam(Cmd, options, ref fe, ref levels_hash_map, appServices, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                            if (!Utils.ExportElementTriangleMeshes(ref fe, options, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, false, true, 0, ""))
                                            {
                                                ElementsToHighlight.Add(fe.Element);
                                            }
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.Fabric)
                                    {
                                        if (!Utils.ExportFabricSheet(options, ref fe, ref levels_hash_map, ref settings, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.Wire)
                                    {
                                        if (!Utils.ExportWire(options, ref fe, ref levels_hash_map, ref settings, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map))
                                        {
                                        }
                                    }
                                    else if (fe.ObjectClass == TalrinixLibInterface.eComponentType.Foundation)
                                    {
                                        bool bExported = false;
                                        double minX, maxX, minY, maxY, minZ, maxZ;
                                        // Foundations are classed by shape from their bounds under
                                        // the instance transform: when height is at least twice
                                        // the larger plan side they go out as a FoundationColumn,
                                        // otherwise as a FoundationFloor. Example: 1 by 1 by 3
                                        // gives 3 and a column; 4 by 2 by 1 gives 0.25 and a
                                        // floor. If the bounds are not found or that export fails,
                                        // the mesh export is used.
                                        if (Utils.GetElementGeometryBounds(options, fe.Element, out minX, out maxX, out minY, out maxY, out minZ, out maxZ, fe.Transform))
                                        {
                                            double lengthX = maxX - minX;
                                            double lengthY = maxY - minY;
                                            double lengthZ = maxZ - minZ;
                                            double maximumWidthInLengthPerpendicularPlane = Math.Max(lengthX, lengthY);

                                            // With zero plan width and a positive height the ratio
                                            // is infinite, so the column path is taken.
                                            if ((lengthZ / maximumWidthInLengthPerpendicularPlane) >= 2.0)
                                            {
                                                bExported = Utils.ExportColumn(Cmd, options, ref fe, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, TalrinixLibInterface.eComponentType.FoundationColumn, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map);
                                            }
                                            else
                                            {
                                                bExported = Utils.ExportFloor(options, ref fe, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, TalrinixLibInterface.eComponentType.FoundationFloor, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map);
                                            }
                                        }
                                        if (!bExported)
                                        {
                                            if (!Utils.ExportElementTriangleMeshes(ref fe, options, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, false, true, 0, ""))
                                            {
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Every other class tries a triangle mesh first and, when
                                        // that fails, a line drawing.
                                        if (!Utils.ExportElementTriangleMeshes(ref fe, options, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, false, true, 0))
                                        {
                                            Utils.ExportLineDrawing(ref fe, options, ref levels_hash_map, ref settings, settings.GetRevitTessellateDetail(), ref materials_hash_map, fe.ObjectClass, worksetHandle, fe.Transform, modelId, systems, ref parameters_hash_map, ref families_hash_map, false, true, 0);
                                        }
                                    }
                                }
                                catch
                                {
                                    // Any exception from this element's export marks it for
                                    // highlighting, and the loop goes on with the next element.
                                    ElementsToHighlight.Add(fe.Element);
                                }
                                // The exporters take fe by ref, so the record is written back to
                                // keep whatever they set on it.
                                ElementList[elementIndex] = fe;
                            }
                        }
                    }
                }
                // Views go out after all elements, each through Utils.ExportView with the host
                // instance transform and the full element list. Progress counts from 1 here, so
                // the last view reaches the total.
                if (settings.exportViews != AppSettings.eExportViews.none)
                {
                    if (ViewList.Count == 1)
                    {
                        TalrinixLibInterface.VLIBShowProgress("Exporting View");
                    }
                    else
                    {
                        TalrinixLibInterface.VLIBShowProgress("Exporting " + ViewList.Count + " Views");
                    }

                    progress_percent = 0;
                    for (int viewIndex = 0; viewIndex < ViewList.Count; viewIndex++)
                    {
                        Utils.ExportView(ref ViewList, viewIndex, DocumentInstanceList[0].transform, ref ElementList);
                        if (!TalrinixUtils.SetProgress(viewIndex + 1, ViewList.Count, ref progress_percent))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Turns a display accuracy into a number of decimal places by scaling it by 1, 10, 100 and
        /// so on until the product reaches about 1. Example: 0.01 gives 0.01, 0.1 and then 1.0 on
        /// the third step, so 2; an accuracy of 1 or more gives 0.
        /// </summary>
        static int GetRevitFormatOptionsAccuracyAsDecimalPlaces(double Accuracy)
        {
            int factor = 1;
            for (int i = 0; i < 10; i++)
            {
                // The 0.999 threshold leaves room for binary rounding, so a product a hair under 1
                // still counts as reaching it.
                if (Accuracy * factor >= 0.999)
                {
                    return i;
                }
                factor *= 10;
            }
            return factor;
        }

        /// <summary>
        /// Rejects views that cannot show 3D model content: templates, rendering and raytrace views,
        /// non-graphical views, sections, details, and any view whose name contains "analytic".
        /// </summary>
        public static bool IsViewOKForExport(Autodesk.Revit.DB.View view)
        {
            if (view == null)
            {
                return false;
            }

            if (view.IsTemplate)
            {
                return false;
            }
            if (view.AreModelCategoriesHidden && !view.AreImportCategoriesHidden)   // Views which show no 3d elements, but may show 2d elements - eg detail plans
            {
                return false;
            }

            bool bOK = true;
            // Rendering and raytrace display styles are rejected even for view types that would
            // otherwise pass.
            Autodesk.Revit.DB.DisplayStyle displayStyle = view.DisplayStyle;
            if (displayStyle == Autodesk.Revit.DB.DisplayStyle.Rendering || displayStyle == Autodesk.Revit.DB.DisplayStyle.Raytrace)
            {
                bOK = false;
            }

            if (!bOK)
            {
                return false;
            }

            bOK = true;
            Autodesk.Revit.DB.ViewType viewType = view.ViewType;
            // Any view type not listed here, such as plans and 3D views, passes this check.
            switch (viewType)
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
                    bOK = false;
                    break;
            }

            if (!bOK)
            {
                return false;
            }

            // The name test runs last and ignores case under the current culture, so a view named
            // "Analytical Model" is rejected too.
            if (view.Name.IndexOf("analytic", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds ViewList according to the export setting and records plan view ranges. When
        /// forceFineDetail is set, a view may be replaced by one that TalrinixUtils returns, and
        /// that view is then flagged so it can be deleted after export. Returns false when the
        /// named view is missing or the user cancels.
        /// </summary>
        public static bool GetViews(Autodesk.Revit.DB.Document rvtDoc, ref List<Utils.VIEWEX> ViewList, ref List<Workset> WorksetList, ref AppSettings settings)
        {
            // all3D gathers only View3D elements, while all gathers every View; each must pass
            // IsViewOKForExport before it is recorded.
            if (settings.exportViews == AppSettings.eExportViews.all || settings.exportViews == AppSettings.eExportViews.all3D)
            {
                IList<Autodesk.Revit.DB.Element> viewElements = (settings.exportViews == AppSettings.eExportViews.all3D) ? new FilteredElementCollector(rvtDoc).OfClass(typeof(View3D)).ToElements() : new FilteredElementCollector(rvtDoc).OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();
                foreach (Autodesk.Revit.DB.Element viewElement in viewElements)
                {
                    Autodesk.Revit.DB.View view = viewElement as Autodesk.Revit.DB.View;
                    if (IsViewOKForExport(view))
                    {
                        Boolean modifiedView = false;
                        // The title is taken before any swap, so the record keeps the original
                        // view's title even when a replacement view is used.
                        String Title = view.Title;
                        if (settings.forceFineDetail)// Bump up the view detail
                        {
                            // On a null result the original view is used and modifiedView stays
                            // false.
                            Autodesk.Revit.DB.View newView = TalrinixUtils.SetViewFineDetailLevel(rvtDoc, view);
                            if (newView != null)
                            {
                                view = newView;
                                modifiedView = true;
                            }
                        }

                        Utils.VIEWEX vex = new Utils.VIEWEX();
                        vex.Create(view, modifiedView, Title);
                        ViewList.Add(vex);
                    }
                }
            }
            else if (settings.exportViews == AppSettings.eExportViews.current)
            {
                // Only the active view of rvtDoc is considered; if it fails the check, ViewList
                // stays empty and the method goes on, so every element later counts as visible.
                Autodesk.Revit.DB.View view = rvtDoc.ActiveView;
                if (IsViewOKForExport(view))
                {
                    String Title = view.Title;
                    Boolean modifiedView = false;

                    if (settings.forceFineDetail)  // Bump up the view detail
                    {
                        Autodesk.Revit.DB.View newView = TalrinixUtils.SetViewFineDetailLevel(rvtDoc, view);
                        if (newView != null)
                        {
                            view = newView;
                            modifiedView = true;
                        }
                    }

                    Utils.VIEWEX vex = new Utils.VIEWEX();
                    vex.Create(view, modifiedView, Title);
                    ViewList.Add(vex);
                }
            }
            else if (settings.exportViews == AppSettings.eExportViews.specified)
            {
                // Only the first view whose name matches exportViewName, ignoring case, and that
                // passes the check is taken; a matching name on a view that fails the check keeps
                // the search going.
                bool findViewByName = false;
                IList<Autodesk.Revit.DB.Element> viewElements = new FilteredElementCollector(rvtDoc).OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();
                foreach (Autodesk.Revit.DB.Element viewElement in viewElements)
                {
                    Autodesk.Revit.DB.View view = viewElement as Autodesk.Revit.DB.View;
                    if (view.Name.Equals(settings.exportViewName, StringComparison.CurrentCultureIgnoreCase) && (IsViewOKForExport(view)))
                    {
                        Boolean modifiedView = false;
                        String Title = view.Title;
                        if (settings.forceFineDetail)// Bump up the view detail
                        {
                            Autodesk.Revit.DB.View newView = TalrinixUtils.SetViewFineDetailLevel(rvtDoc, view);
                            if (newView != null)
                            {
                                view = newView;
                                modifiedView = true;
                            }
                        }

                        Utils.VIEWEX vex = new Utils.VIEWEX();
                        vex.Create(view, modifiedView, Title);
                        ViewList.Add(vex);

                        findViewByName = true;
                        break;
                    }
                }
                // A missing view stops the export through a false return, after the user has been
                // told.
                if (!findViewByName)
                {
                    TaskDialog.Show("Talrinix Revit Addin", "Failed to find specified view to export", TaskDialogCommonButtons.Ok);

                    return false;
                }
            }
            else
            {
                // No other setting is expected here; with none, ViewList stays empty.
                Debug.Assert(settings.exportViews == AppSettings.eExportViews.none);
            }

            if (ViewList.Count == 1)
            {
                TalrinixLibInterface.VLIBShowProgress("Collecting View");
            }
            else
            {
                TalrinixLibInterface.VLIBShowProgress("Collecting " + ViewList.Count + " Views");
            }

            int progress_percent = 0;
            // For each collected view, its category map is built from the host's categories and
            // WorksetList, and for plan views the top and bottom clip planes are read from the
            // view range. SetProgress returning false ends the method with false, leaving the
            // views already made in ViewList.
            for (int viewIndex = 0; viewIndex < ViewList.Count; viewIndex++)
            {
                if (!TalrinixUtils.SetProgress(viewIndex, ViewList.Count, ref progress_percent))
                {
                    return false;
                }

                Utils.VIEWEX vex = ViewList[viewIndex];
                vex.CreateCategoriesHashMap(rvtDoc.Settings.Categories, ref WorksetList);

                Autodesk.Revit.DB.ViewPlan planView = ViewList[viewIndex].v as Autodesk.Revit.DB.ViewPlan;
                if (planView != null)
                {
                    // The offsets come straight from the view range; the clip levels are resolved
                    // from their ids below.
                    PlanViewRange vr = planView.GetViewRange();
                    ElementId topLevelId = vr.GetLevelId(PlanViewPlane.TopClipPlane);
                    ElementId botLevelId = vr.GetLevelId(PlanViewPlane.BottomClipPlane);

                    vex.TopLevelOffset = vr.GetOffset(PlanViewPlane.TopClipPlane);
                    vex.BotLevelOffset = vr.GetOffset(PlanViewPlane.BottomClipPlane);
                    vex.TopLevel = null;
                    // A positive id names a real level. Otherwise the id is one of the
                    // PlanViewRange markers: Current resolves to the plan's own level, while
                    // Unlimited, LevelAbove and any other value leave the level null.
                    if (topLevelId.IntegerValue > 0)
                    {
                        vex.TopLevel = rvtDoc.GetElement(topLevelId) as Level;
                    }
                    else
                    {
                        if (topLevelId == PlanViewRange.Unlimited)
                        {
                        }
                        else if (topLevelId == PlanViewRange.LevelAbove)
                        {
                        }
                        else if (topLevelId == PlanViewRange.Current)
                        {
                            vex.TopLevel = rvtDoc.GetElement(planView.LevelId) as Level;
                        }
                        else
                        {
                        }
                    }
                    vex.BotLevel = null;
                    // The bottom clip plane follows the same resolution as the top one.
                    if (botLevelId.IntegerValue > 0)
                    {
                        vex.BotLevel = rvtDoc.GetElement(botLevelId) as Level;
                    }
                    else
                    {
                        if (botLevelId == PlanViewRange.Unlimited)
                        {
                        }
                        else if (botLevelId == PlanViewRange.LevelAbove)
                        {
                        }
                        else if (botLevelId == PlanViewRange.Current)
                        {
                            vex.BotLevel = rvtDoc.GetElement(planView.LevelId) as Level;
                        }
                        else
                        {
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sets VisibleInAtLeastOneView on every element record. A map from element id, document
        /// and link instance id to list index lets each view find the records of what it shows.
        /// With no views every record counts as visible; otherwise all start hidden and each view's
        /// GetAllVisibleElements marks them. Returns false as soon as a view pass does; analytic
        /// views are removed only after every view has marked elements.
        /// </summary>
        public static bool HelperGetElementListViewVisibility(ref List<TalrinixUtils.FILTEREDELEMENT> ElementList, ref List<Utils.VIEWEX> ViewList, ref AppSettings settings)
        {
            Dictionary<TalrinixUtils.kObjectId, int> rvtObjectIdMap = new Dictionary<TalrinixUtils.kObjectId, int>();
            for (int i = 0; i < ElementList.Count; i++)
            {
                // The document and link instance id are part of the key because the same element
                // id can occur in the host and in each link placement.
                rvtObjectIdMap.Add(new TalrinixUtils.kObjectId(ElementList[i].Element.Id, ElementList[i].Element.Document, ElementList[i].LinkInstanceId), i);
            }

            // An empty view list means no view filtering, so with exportViews set to none every
            // record counts as visible.
            bool defaultVisibility = ViewList.Count == 0;
            for (int i = 0; i < ElementList.Count; i++)
            {
                ElementList[i].VisibleInAtLeastOneView = defaultVisibility;
            }

            for (int viewIndex = 0; viewIndex < ViewList.Count; viewIndex++)
            {
                if (!ViewList[viewIndex].GetAllVisibleElements(viewIndex, ViewList.Count, ref ElementList, ref rvtObjectIdMap, ref settings)) // The important function 
                {
                    return false;
                }
            }

            // Drop analytic views
            for (int i = 0; i < ViewList.Count; i++)
            {
                if (ViewList[i].IsAnalytic())
                {
                    // RemoveAt shifts the remaining views down, so i is stepped back to test the
                    // item that moved into slot i.
                    ViewList.RemoveAt(i);
                    i--;
                }
            }
            return true;
        }


        /// <summary>
        /// Imports a file into revitDoc. A null or empty name shows an error and returns at once.
        /// Otherwise one transaction holds geometry creation, when includeGeometry is set, and the
        /// issues dialog, when includeIssues is set; it is committed, after grouping the new
        /// elements, when both succeed, and rolled back on an exception or a non-OK dialog.
        /// VLIBEndImport runs only after a successful VLIBBeginImport, while shutdown and hiding
        /// the progress run on both paths past the name check.
        /// </summary>
        public static void HelperImport(Autodesk.Revit.ApplicationServices.Application revitApp, CRevitCommand revitCmd, Autodesk.Revit.DB.Document revitDoc, ExternalCommandData revitExternalCommandData, ref HashSet<TalrinixLibInterface.eComponentType> componentsToExportHashSet, AppSettings appSettings, string importFileName)
        {
            bool bImportFileNameMissing = false;

            if (importFileName == null)
            {
                bImportFileNameMissing = true;
            }
            else if (importFileName.Length == 0)
            {
                bImportFileNameMissing = true;
            }

            if (bImportFileNameMissing)
            {
                TaskDialog mainDialog = new TaskDialog("Import Error");
                mainDialog.MainContent = "The specified file to import is empty. Please enter an existing file that is supported by Talrinix and try again.";
                mainDialog.CommonButtons = TaskDialogCommonButtons.Ok;
                mainDialog.Show();

                return;
            }


            TalrinixLibInterface.VLIBShowProgress("Talrinix Import");
            // Initialization follows the name check, so the early return above skips both it and
            // the shutdown at the end.
            TalrinixLibInterface.VLIBInitialize();

            List<TalrinixLibInterface.eComponentType> components = new List<TalrinixLibInterface.eComponentType>(componentsToExportHashSet);

            if (TalrinixLibInterface.VLIBBeginImport(importFileName))
            {
                int geometryWarningsCount = 0;
                bool bSuccess = true;

                List<Utils.TempGroup> allTempGroups = new List<Utils.TempGroup>();

                Transaction t = new Transaction(revitDoc, "Talrinix Import");
                t.Start();
                try
                {
                    if (appSettings.includeGeometry)
                    {
                        TalrinixLibInterface.VLIBShowProgress("Importing Geometry...");

                        string AddInId = revitApp.ActiveAddInId.GetGUID().ToString();

                        // The sketch graphics style is found by exact name; when the document has
                        // none, a null id is passed to each created component.
                        GraphicsStyle graphicsStyleSketch = new FilteredElementCollector(revitDoc).OfClass(typeof(GraphicsStyle)).Cast<GraphicsStyle>().FirstOrDefault(gs => gs.Name.Equals("<Sketch>"));

                        ElementId graphStyleIdSketch = null;
                        if (graphicsStyleSketch != null)
                        {
                            graphStyleIdSketch = graphicsStyleSketch.Id;
                        }

                        int progress_percent = 0;
                        int importedComponentsCount = TalrinixLibInterface.VLIBGetImportedComponentCount();
                        for (int i = 0; i < importedComponentsCount; i++)
                        {
                            // Stopping here leaves bSuccess true, so components made before the
                            // stop are still committed.
                            if (!TalrinixUtils.SetProgress(i, importedComponentsCount, ref progress_percent))
                            {
                                break;
                            }
                            // Each component adds its warning count to the total and may add
                            // entries to allTempGroups, which are turned into groups after
                            // creation.
                            geometryWarningsCount += Utils.CreateImportedComponent(i, revitDoc, graphStyleIdSketch, AddInId, ref allTempGroups);
                        }
                    }

                    if (appSettings.includeIssues)
                    {
                        PririRiaImportIssuesDialog dlg = new PririRiaImportIssuesDialog(revitCmd, revitDoc, revitApp, revitExternalCommandData);
                        // Any result but OK rolls back the whole transaction, geometry included.
                        if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        {
                            bSuccess = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    e.ToString();
                    bSuccess = false;
                }
                // Warnings are reported only when the transaction is about to be committed.
                if (bSuccess)
                {
                    if (geometryWarningsCount > 0)
                    {
                        TaskDialog mainDialog = new TaskDialog("Import Warnings");
                        mainDialog.MainContent = "Encountered " + geometryWarningsCount + " warnings during geometry import.";
                        mainDialog.CommonButtons = TaskDialogCommonButtons.Ok;
                        mainDialog.Show();
                    }
                }
                if (bSuccess)
                {
                    if (allTempGroups.Count > 0)
                    {
                        try
                        {
                            // The document is regenerated before grouping; each group is made from
                            // its element ids and its type renamed, and a failure on one group
                            // leaves the others in place.
                            revitDoc.Regenerate();
                            foreach (Utils.TempGroup tg in allTempGroups)
                            {
                                try
                                {
                                    Group rvtgroup = revitDoc.Create.NewGroup(tg.elementIds);
                                    rvtgroup.GroupType.Name = tg.name;
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    t.Commit();
                }
                else
                {
                    t.RollBack();
                }

                // VLIBEndImport pairs with the successful VLIBBeginImport and runs whether the
                // transaction was committed or rolled back.
                TalrinixLibInterface.VLIBEndImport();
            }
            else
            {
                TaskDialog mainDialog = new TaskDialog("Import Error");
                mainDialog.MainContent = "Failed to open the specified file. Please check the file exists and is supported by Talrinix.";
                mainDialog.CommonButtons = TaskDialogCommonButtons.Ok;
                mainDialog.Show();
            }

            TalrinixLibInterface.VLIBShutdown();
            TalrinixLibInterface.VLIBHideProgress();
        }

        /// <summary>
        /// Runs a full export of mRevitDoc. Unit formats are mapped first, then documents and
        /// elements are collected; if that stops early nothing else runs. Otherwise, inside one
        /// transaction group, views and visibility are gathered, the library is initialized and
        /// given the options, HelperExportAllRevitObjects runs in its own transaction, the user may
        /// open a partial result, failed elements may be selected, and views flagged as created by
        /// the plugin are deleted before the group commits.
        /// </summary>
        public static void HelperExport(Autodesk.Revit.ApplicationServices.Application mRevitApp, CRevitCommand mRevitCmd, Autodesk.Revit.DB.Document mRevitDoc, ExternalCommandData mRevitExternalCommandData, ref HashSet<TalrinixLibInterface.eComponentType> ComponentsToExportHashSet, AppSettings settings)
        {
            TalrinixLibInterface.VLIBShowProgress("Talrinix Export");

            List<Workset> WorksetList = new List<Workset>();
            List<TalrinixUtils.FILTEREDELEMENT> ElementList = new List<TalrinixUtils.FILTEREDELEMENT>();
            List<TalrinixUtils.SOURCEDOCUMENT> DocumentList = new List<TalrinixUtils.SOURCEDOCUMENT>();
            List<Utils.VIEWEX> ViewList = new List<Utils.VIEWEX>();
            List<TalrinixUtils.SOURCEDOCUMENTINSTANCE> DocumentInstanceList = new List<TalrinixUtils.SOURCEDOCUMENTINSTANCE>();

            TalrinixLibInterface.eUnitType Revit_LengthUnits = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType Revit_ForceUnits = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType Revit_TemperatureUnits = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType Revit_AreaUnits = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType Revit_VolumeUnits = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType Revit_AngleUnits = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType Revit_MassUnits = TalrinixLibInterface.eUnitType.None;
            TalrinixLibInterface.eUnitType Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.None;

            int Revit_TemperatureDP = 0;
            int Revit_LengthDP = 0;
            int Revit_AreaDP = 0;
            int Revit_VolumeDP = 0;
            int Revit_AngleDP = 0;
            int Revit_ForceDP = 0;
            int Revit_MassDP = 0;
            int Revit_StructuralPressureDP = 0;

            // Each unit block reads a spec's format options, turns its accuracy into decimal
            // places and maps the unit to a library enum, keeping a default when no branch
            // matches. Length defaults to feet for any unit not listed, and fractional inches go
            // as inches.
            FormatOptions fo_length = mRevitDoc.GetUnits().GetFormatOptions(SpecTypeId.Length);
            Revit_LengthDP = GetRevitFormatOptionsAccuracyAsDecimalPlaces(fo_length.Accuracy);
            Revit_LengthUnits = TalrinixLibInterface.eUnitType.Feet;
            ForgeTypeId length_UnitTypeId = fo_length.GetUnitTypeId();
            if (length_UnitTypeId.Equals(UnitTypeId.Meters))
            {
                Revit_LengthUnits = TalrinixLibInterface.eUnitType.Meters;
            }
            else if (length_UnitTypeId.Equals(UnitTypeId.Decimeters))
            {
                Revit_LengthUnits = TalrinixLibInterface.eUnitType.Meters;
            }
            else if (length_UnitTypeId.Equals(UnitTypeId.Inches) || length_UnitTypeId.Equals(UnitTypeId.FractionalInches))
            {
                Revit_LengthUnits = TalrinixLibInterface.eUnitType.Inches;
            }
            else if (length_UnitTypeId.Equals(UnitTypeId.Centimeters))
            {
                Revit_LengthUnits = TalrinixLibInterface.eUnitType.Centimeters;
            }
            else if (length_UnitTypeId.Equals(UnitTypeId.Millimeters))
            {
                Revit_LengthUnits = TalrinixLibInterface.eUnitType.Millimeters;
            }

            // Force defaults to newtons for units not listed.
            FormatOptions fo_force = mRevitDoc.GetUnits().GetFormatOptions(SpecTypeId.Force);
            Revit_ForceDP = GetRevitFormatOptionsAccuracyAsDecimalPlaces(fo_force.Accuracy);
            Revit_ForceUnits = TalrinixLibInterface.eUnitType.Newtons;
            ForgeTypeId force_UnitTypeId = fo_force.GetUnitTypeId();
            if (force_UnitTypeId.Equals(UnitTypeId.Kilonewtons))
            {
                Revit_ForceUnits = TalrinixLibInterface.eUnitType.KiloNewtons;
            }
            else if (force_UnitTypeId.Equals(UnitTypeId.TonnesForce))
            {
                Revit_ForceUnits = TalrinixLibInterface.eUnitType.TonneForce;
            }
            else if (force_UnitTypeId.Equals(UnitTypeId.KilogramsForce))
            {
                Revit_ForceUnits = TalrinixLibInterface.eUnitType.KilogramForce;
            }
            else if (force_UnitTypeId.Equals(UnitTypeId.PoundsForce))
            {
                Revit_ForceUnits = TalrinixLibInterface.eUnitType.PoundForce;
            }
            else if (force_UnitTypeId.Equals(UnitTypeId.Kips))
            {
                Revit_ForceUnits = TalrinixLibInterface.eUnitType.KiloPoundForce;
            }

            // Temperature is read from the HVAC temperature spec and defaults to Celsius.
            FormatOptions fo_temperature = mRevitDoc.GetUnits().GetFormatOptions(SpecTypeId.HvacTemperature);
            Revit_TemperatureDP = GetRevitFormatOptionsAccuracyAsDecimalPlaces(fo_temperature.Accuracy);
            Revit_TemperatureUnits = TalrinixLibInterface.eUnitType.Celsius;
            ForgeTypeId temperature_UnitTypeId = fo_temperature.GetUnitTypeId();
            if (temperature_UnitTypeId.Equals(UnitTypeId.Fahrenheit))
            {
                Revit_TemperatureUnits = TalrinixLibInterface.eUnitType.Fahrenheit;
            }
            else if (temperature_UnitTypeId.Equals(UnitTypeId.Kelvin))
            {
                Revit_TemperatureUnits = TalrinixLibInterface.eUnitType.Kelvin;
            }

            // Area defaults to square feet; the per-foot and per-meter square units are passed as
            // plain square inches, centimetres and millimetres.
            FormatOptions fo_area = mRevitDoc.GetUnits().GetFormatOptions(SpecTypeId.Area);
            Revit_AreaDP = GetRevitFormatOptionsAccuracyAsDecimalPlaces(fo_area.Accuracy);
            Revit_AreaUnits = TalrinixLibInterface.eUnitType.Feet2;
            ForgeTypeId area_UnitTypeId = fo_area.GetUnitTypeId();
            if (area_UnitTypeId.Equals(UnitTypeId.SquareMeters))
            {
                Revit_AreaUnits = TalrinixLibInterface.eUnitType.Meters2;
            }
            else if (area_UnitTypeId.Equals(UnitTypeId.SquareInches))
            {
                Revit_AreaUnits = TalrinixLibInterface.eUnitType.Inches2;
            }
            else if (area_UnitTypeId.Equals(UnitTypeId.SquareInchesPerFoot))
            {
                Revit_AreaUnits = TalrinixLibInterface.eUnitType.Inches2;
            }
            else if (area_UnitTypeId.Equals(UnitTypeId.SquareCentimeters))
            {
                Revit_AreaUnits = TalrinixLibInterface.eUnitType.Centimeters2;
            }
            else if (area_UnitTypeId.Equals(UnitTypeId.SquareCentimetersPerMeter))
            {
                Revit_AreaUnits = TalrinixLibInterface.eUnitType.Centimeters2;
            }
            else if (area_UnitTypeId.Equals(UnitTypeId.SquareMillimeters))
            {
                Revit_AreaUnits = TalrinixLibInterface.eUnitType.Millimeters2;
            }
            else if (area_UnitTypeId.Equals(UnitTypeId.SquareMillimetersPerMeter))
            {
                Revit_AreaUnits = TalrinixLibInterface.eUnitType.Millimeters2;
            }

            // Volume defaults to cubic feet for units not listed.
            FormatOptions fo_volume = mRevitDoc.GetUnits().GetFormatOptions(SpecTypeId.Volume);
            Revit_VolumeDP = GetRevitFormatOptionsAccuracyAsDecimalPlaces(fo_volume.Accuracy);
            Revit_VolumeUnits = TalrinixLibInterface.eUnitType.Feet3;
            ForgeTypeId volume_UnitTypeId = fo_volume.GetUnitTypeId();
            if (volume_UnitTypeId.Equals(UnitTypeId.CubicMeters))
            {
                Revit_VolumeUnits = TalrinixLibInterface.eUnitType.Meters3;
            }
            else if (volume_UnitTypeId.Equals(UnitTypeId.CubicInches))
            {
                Revit_VolumeUnits = TalrinixLibInterface.eUnitType.Inches3;
            }
            else if (volume_UnitTypeId.Equals(UnitTypeId.CubicCentimeters))
            {
                Revit_VolumeUnits = TalrinixLibInterface.eUnitType.Centimeters3;
            }
            else if (volume_UnitTypeId.Equals(UnitTypeId.CubicMillimeters))
            {
                Revit_VolumeUnits = TalrinixLibInterface.eUnitType.Millimeters3;
            }
            else if (volume_UnitTypeId.Equals(UnitTypeId.CubicYards))
            {
                Revit_VolumeUnits = TalrinixLibInterface.eUnitType.Yards3;
            }

            // Angle is degrees unless the unit is radians.
            FormatOptions fo_angle = mRevitDoc.GetUnits().GetFormatOptions(SpecTypeId.Angle);
            Revit_AngleDP = GetRevitFormatOptionsAccuracyAsDecimalPlaces(fo_angle.Accuracy);
            Revit_AngleUnits = TalrinixLibInterface.eUnitType.Degrees;
            if (fo_angle.GetUnitTypeId().Equals(UnitTypeId.Radians))
            {
                Revit_AngleUnits = TalrinixLibInterface.eUnitType.Radians;
            }

            FormatOptions fo_mass = mRevitDoc.GetUnits().GetFormatOptions(SpecTypeId.Mass);
            Revit_MassDP = GetRevitFormatOptionsAccuracyAsDecimalPlaces(fo_mass.Accuracy);
            // The fallback mass unit is kilograms, and that is passed on when the unit is not one of
            // the four listed.
            Revit_MassUnits = TalrinixLibInterface.eUnitType.Kilogram;
            ForgeTypeId mass_UnitTypeId = fo_mass.GetUnitTypeId();
            if (mass_UnitTypeId.Equals(UnitTypeId.Tonnes))
            {
                Revit_MassUnits = TalrinixLibInterface.eUnitType.Tonne;
            }
            else if (mass_UnitTypeId.Equals(UnitTypeId.UsTonnesMass))
            {
                Revit_MassUnits = TalrinixLibInterface.eUnitType.USTon;
            }
            else if (mass_UnitTypeId.Equals(UnitTypeId.PoundsMass))
            {
                Revit_MassUnits = TalrinixLibInterface.eUnitType.Pound;
            }
            else if (mass_UnitTypeId.Equals(UnitTypeId.Kilograms))
            {
                Revit_MassUnits = TalrinixLibInterface.eUnitType.Kilogram;
            }

            // The structural pressure slot takes the project's stress units.
            FormatOptions fo_pressure = mRevitDoc.GetUnits().GetFormatOptions(SpecTypeId.Stress);
            Revit_StructuralPressureDP = GetRevitFormatOptionsAccuracyAsDecimalPlaces(fo_pressure.Accuracy);
            // Pressure defaults to pascals for units not listed.
            Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.Pascals;
            ForgeTypeId pressure_UnitTypeId = fo_pressure.GetUnitTypeId();
            if (pressure_UnitTypeId.Equals(UnitTypeId.Kilopascals))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.KiloPascals;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.Megapascals))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.MegaPascals;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.Bars))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.Bar;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.Atmospheres))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.Atmospheres;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.KipsPerSquareInch))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.KipPerInch2;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.KipsPerSquareFoot))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.KipPerFoot2;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.KilogramsForcePerSquareMeter))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.KilogramForcePerMeter2;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.KilonewtonsPerSquareCentimeter))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.KiloNewtonsPerCentimeter2;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.KilonewtonsPerSquareMillimeter))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.KiloNewtonsPerMillimeter2;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.KilonewtonsPerSquareMeter))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.KiloNewtonsPerMeter2;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.MeganewtonsPerSquareMeter))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.MegaNewtonsPerMeter2;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.NewtonsPerSquareMillimeter))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.NewtonsPerMillimeter2;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.PoundsForcePerSquareFoot))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.PoundsForcePerFoot2;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.PoundsForcePerSquareInch))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.PoundsForcePerInch2;
            }
            else if (pressure_UnitTypeId.Equals(UnitTypeId.TonnesForcePerSquareMeter))
            {
                Revit_StructuralPressureUnits = TalrinixLibInterface.eUnitType.TonneForcePerMeter2;
            }

            bool bExportAborted = false;

            // The instance list starts empty here, so the host lands at index 0 as the later steps
            // need.
            HelperGetAllDocuments(mRevitExternalCommandData.Application.Application, mRevitDoc, settings.includeLinkedFiles, ref DocumentList, ref DocumentInstanceList, settings.considerSurveyPointAndTrueNorth);
            // A false return means element collection stopped early; the export then ends with a
            // message, before any transaction group or library session.
            if (!HelperGetAllDocumentElements(ref DocumentInstanceList, ref ElementList))
            {
                bExportAborted = true;
            }
            if (!bExportAborted)
            {
                // Only user worksets of the host document are listed; they go to GetViews for each
                // view's category map.
                FilteredWorksetCollector collector = new FilteredWorksetCollector(mRevitDoc);
                foreach (Workset work in collector)
                {
                    if (work.Kind == WorksetKind.UserWorkset)
                    {
                        WorksetList.Add(work);
                    }
                }
                // The transaction group spans view preparation, the export transaction and the
                // view deletion, and is committed at the end, also after an aborted or failed
                // export.
                using (TransactionGroup tg = new TransactionGroup(mRevitDoc, "Talrinix Export"))
                {
                    if (tg.Start() == TransactionStatus.Started)
                    {
                        if (!GetViews(mRevitDoc, ref ViewList, ref WorksetList, ref settings))
                        {
                            bExportAborted = true;
                        }

                        if (!bExportAborted)
                        {
                            if (!HelperGetElementListViewVisibility(ref ElementList, ref ViewList, ref settings))
                            {
                                bExportAborted = true;
                            }
                        }

                        if (!bExportAborted)
                        {
                            // The library is initialized only once views and visibility have been
                            // gathered.
                            TalrinixLibInterface.VLIBInitialize();

                            string projectFullPathName = null;
                            string projectAuthor = null;
                            string projectOrganizationName = null;
                            string projectOrganizationDescription = null;
                            string projectClientName = null;
                            string projectName = null;
                            string projectNumber = null;
                            string projectBuildingName = null;
                            string projectAddress = null;
                            string projectStatus = null;

                            // Each project property is read in its own try, so one that throws
                            // leaves the rest; any left null becomes an empty string before
                            // VLIBSetOptions.
                            try
                            {
                                projectFullPathName = mRevitDoc.PathName;
                            }
                            catch
                            {
                            }
                            try
                            {
                                projectAuthor = mRevitDoc.ProjectInformation.Author;
                            }
                            catch
                            {
                            }
                            try
                            {
                                projectOrganizationName = mRevitDoc.ProjectInformation.OrganizationName;
                            }
                            catch
                            {
                            }
                            try
                            {
                                projectOrganizationDescription = mRevitDoc.ProjectInformation.OrganizationDescription;
                            }
                            catch
                            {
                            }
                            try
                            {
                                projectClientName = mRevitDoc.ProjectInformation.ClientName;
                            }
                            catch
                            {
                            }
                            try
                            {
                                projectName = mRevitDoc.ProjectInformation.Name;
                            }
                            catch
                            {
                            }
                            try
                            {
                                projectNumber = mRevitDoc.ProjectInformation.Number;
                            }
                            catch
                            {
                            }
                            try
                            {
                                projectBuildingName = mRevitDoc.ProjectInformation.BuildingName;
                            }
                            catch
                            {
                            }
                            try
                            {
                                projectAddress = mRevitDoc.ProjectInformation.Address;
                            }
                            catch
                            {
                            }
                            try
                            {
                                projectStatus = mRevitDoc.ProjectInformation.Status;
                            }
                            catch
                            {
                            }

                            if (projectFullPathName == null)
                            {
                                projectFullPathName = "";
                            }
                            if (projectAuthor == null)
                            {
                                projectAuthor = "";
                            }
                            if (projectOrganizationName == null)
                            {
                                projectOrganizationName = "";
                            }
                            if (projectOrganizationDescription == null)
                            {
                                projectOrganizationDescription = "";
                            }
                            if (projectClientName == null)
                            {
                                projectClientName = "";
                            }
                            if (projectName == null)
                            {
                                projectName = "";
                            }
                            if (projectNumber == null)
                            {
                                projectNumber = "";
                            }
                            if (projectBuildingName == null)
                            {
                                projectBuildingName = "";
                            }
                            if (projectAddress == null)
                            {
                                projectAddress = "";
                            }
                            if (projectStatus == null)
                            {
                                projectStatus = "";
                            }

                            // Project info, the unit enums and decimal places from above, and the
                            // thread, circle section, memory and compaction settings all go to the
                            // library in one call before the export begins.
                            TalrinixLibInterface.VLIBSetOptions(projectAuthor, projectOrganizationName, projectOrganizationDescription, projectClientName, projectName, projectNumber, projectBuildingName, projectAddress, projectStatus, Revit_LengthUnits, Revit_ForceUnits, Revit_TemperatureUnits, Revit_AreaUnits, Revit_VolumeUnits, Revit_AngleUnits, Revit_MassUnits, Revit_StructuralPressureUnits, Revit_LengthDP, Revit_ForceDP, Revit_TemperatureDP, Revit_AreaDP, Revit_VolumeDP, Revit_AngleDP, Revit_MassDP, Revit_StructuralPressureDP, settings.revitThreadCount, settings.detectCircleSections, settings.lowMemoryMode, settings.autoCompact);

                            // The export is named after the host file name taken from its path.
                            TalrinixLibInterface.VLIBBeginAPIExport(Path.GetFileName(mRevitDoc.PathName));

                            List<Element> ElementsToHighlight = new List<Element>();

                            bool bHelperExportSuccess = true;
                            // The export runs in its own transaction: it is committed on success
                            // and rolled back when SetProgress stopped it or an exception escaped.
                            Transaction tr = new Transaction(mRevitDoc);
                            tr.Start("Exporting all elements");
                            try
                            {

                                if (HelperExportAllRevitObjects(mRevitApp, mRevitCmd, mRevitApp, ref ElementsToHighlight, ComponentsToExportHashSet, DocumentInstanceList, ref ElementList, ref ViewList, ref settings))
                                {
                                    tr.Commit();
                                }
                                else
                                {
                                    bExportAborted = true;
                                }

                            }
                            catch
                            {
                                bHelperExportSuccess = false;
                            }
                            if (bExportAborted || !bHelperExportSuccess)
                            {
                                tr.RollBack();
                            }

                            // Stays true on a clean run; after an abort or failure the user's No
                            // turns it false, and VLIBEndAPIExport receives the choice.
                            bool bOpenToFailure = true;

                            if (bExportAborted)
                            {
                                if (TaskDialog.Show("Talrinix Export", "Export aborted early. Attempt to open partial export?", TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No) == TaskDialogResult.No)
                                {
                                    bOpenToFailure = false;
                                }
                            }
                            else if (!bHelperExportSuccess)
                            {
                                if (TaskDialog.Show("Talrinix Export", "Export failed. Attempt to open anyway?", TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No) == TaskDialogResult.No)
                                {
                                    bOpenToFailure = false;
                                }
                            }
                            TalrinixLibInterface.VLIBEndAPIExport(bOpenToFailure);

                            TalrinixLibInterface.VLIBShutdown();

                            // The failure prompt is shown only when no exception escaped. It lists
                            // at most ten names, then "  - ..." if more remain; e.g. 14 failures
                            // list 10 names and the ellipsis. On Yes the default 3D view becomes
                            // active and the failed elements are shown and selected.
                            if (bHelperExportSuccess && (ElementsToHighlight.Count > 0))
                            {
                                string messageToUser = "Failed to export " + ElementsToHighlight.Count + " object(s). Do you wish to select them in a 3d view?\n\n";
                                int max_number_of_failures = Math.Min(10, ElementsToHighlight.Count);
                                for (int i = 0; i < max_number_of_failures; i++)
                                {
                                    messageToUser += "  - " + ElementsToHighlight[i].Name + "\n";
                                }
                                if (max_number_of_failures < ElementsToHighlight.Count)
                                {
                                    messageToUser += "  - ...";
                                }
                                if (TaskDialog.Show("Talrinix Export", messageToUser, TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No) == TaskDialogResult.Yes)
                                {
                                    List<ElementId> rvtIds = new List<ElementId>();
                                    foreach (Element e in ElementsToHighlight)
                                    {
                                        rvtIds.Add(e.Id);
                                    }
                                    UIDocument uiDoc = mRevitExternalCommandData.Application.ActiveUIDocument;
                                    uiDoc.ActiveView = TalrinixUtils.GetDefault3DView(mRevitDoc);
                                    uiDoc.ShowElements(rvtIds);
                                    uiDoc.Selection.SetElementIds(rvtIds);
                                }
                            }
                        }

                        // Remove any views that were created for the export
                        {
                            // This runs whether or not the export went ahead, so views flagged
                            // WasCreatedByPlugin are deleted even after GetViews or the visibility
                            // pass stopped early; a view that cannot be deleted is left in place.
                            Transaction trView = new Transaction(mRevitDoc);
                            trView.Start("Increase current view detail");
                            foreach (Utils.VIEWEX vex in ViewList)
                            {
                                if (vex.WasCreatedByPlugin)
                                {
                                    try
                                    {
                                        vex.v.Document.Delete(vex.v.Id);
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            trView.Commit();
                            tg.Commit();
                        }
                    }
                    else
                    {
                        // If the transaction group cannot start, nothing is collected or exported.
                        TaskDialog.Show("Talrinix Export", "Failed to start export.", TaskDialogCommonButtons.Ok);
                    }
                }
            }
            else
            {
                // Reached when element collection stopped early; no transaction group or library
                // session is started.
                TaskDialog.Show("Talrinix Export", "Export aborted", TaskDialogCommonButtons.Ok);
            }
            // The progress display is hidden on every path through the method.
            TalrinixLibInterface.VLIBHideProgress();
        }

        /// <summary>
        /// Stores the command context for the instance methods. It reads ActiveUIDocument.Document,
        /// so an open document with a UI is required.
        /// </summary>
        public void Initialize(ExternalCommandData application, ref string message, ElementSet elements)
        {
            this.mExternalCommandData = application;
            this.mApplication = application.Application.Application;
            this.mDocument = application.Application.ActiveUIDocument.Document;
            // The library is shut down when the document closes, so no export or import state
            // outlives the document. The handler is removed first, so each run leaves one.
            this.mDocument.DocumentClosing -= rvtDoc_DocumentClosing;
            this.mDocument.DocumentClosing += new EventHandler<DocumentClosingEventArgs>(rvtDoc_DocumentClosing);

        }


        /// <summary>
        /// Clears issue data from every model element of mDocument and deletes issue elements, all
        /// in one transaction; any exception rolls back every change, including elements already
        /// cleared.
        /// </summary>
        public void PerformClearIssues()
        {
            bool bSuccess = true;
            Transaction t = new Transaction(mDocument, "Talrinix Import");
            t.Start();
            try
            {
                // The element list is collected before any deletion, so deleting inside the loop
                // does not change which elements are visited.
                List<Element> ElementList = TalrinixUtils.GetAllModelElements(mDocument, "");
                for (int i = 0; i < ElementList.Count; i++)
                {
                    Element e = ElementList[i];
                    TalrinixUtils.ClearElementIssues(e);

                    // Delete any existing annotational issue elements in this document
                    if (TalrinixUtils.IsIssueElement(e))
                    {
                        mDocument.Delete(e.Id);
                    }
                }
            }
            catch
            {
                bSuccess = false;
            }
            if (bSuccess)
            {
                t.Commit();
            }
            else
            {
                t.RollBack();
            }
        }

        /// <summary>
        /// Clears the shared dialog reference, so the next ShowIssuesManager call creates a new
        /// dialog and OnIdling stops forwarding.
        /// </summary>
        public void OnIssuesManagerFormClosed()
        {
            IssuesManagerDlg = null;
        }

        /// <summary>
        /// Only one issue manager may be open at a time. It is shown modeless and owned by the main
        /// window when there is one, and OnIdling forwards idle events to it until it is closed.
        /// </summary>
        public void ShowIssuesManager()
        {
            if (IssuesManagerDlg == null)
            {
                System.IntPtr mainWindowHandle = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;

                IssuesManagerDlg = new PririRiaIssueManagerDialog(this, mDocument, mApplication, mExternalCommandData);
                IssuesManagerDlg.Show(mainWindowHandle != IntPtr.Zero ? new JtWindowHandle(mainWindowHandle) : null);
            }
        }

        /// <summary>
        /// Shows the export dialog modally; the call returns once the dialog closes.
        /// </summary>
        public void ShowExportDialog()
        {
            PririRiaExportDialog ed = new PririRiaExportDialog(this, mDocument, mApplication, mExternalCommandData);
            ed.ShowDialog();
        }

        /// <summary>
        /// Shows the import dialog modally; the call returns once the dialog closes.
        /// </summary>
        public void ShowImportDialog()
        {
            PririRiaImportDialog ed = new PririRiaImportDialog(this, mDocument, mApplication, mExternalCommandData);
            ed.ShowDialog();
        }

        /// <summary>
        /// Shuts the library down when the watched document closes. Being static, it is the same
        /// delegate every time, which lets the removal in Initialize match a handler added by an
        /// earlier instance.
        /// </summary>
        public static void rvtDoc_DocumentClosing(object obj, EventArgs args)
        {
            TalrinixLibInterface.VLIBShutdown();
        }

    }
}
