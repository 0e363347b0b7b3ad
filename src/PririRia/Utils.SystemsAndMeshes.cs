/*
 * Gathers data from a Revit document for an external library and for tessellated export. MEP
 * systems are read into mechanical, electrical and piping records, and each record is registered
 * through TalrinixLibInterface, which returns an id that is stored on the record. Solids and
 * meshes become colored TriangleMesh objects, whose colors GetMaterialColor derives from a
 * material's color, transparency and rendering asset. Other helpers remove groups, geometry joins
 * and solid cuts, each inside one transaction, test whether a category is hidden in a view, and
 * measure Z ranges or bounds of solids by triangulating their faces. Most Revit reads sit in their
 * own empty catch blocks, so a failing property keeps its default value and processing continues.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.ApplicationServices;

namespace PririRia
{
    public partial class Utils
    {

        /// <summary>
        /// Walks from the given category up through its parents and returns true as soon as any
        /// level is hidden in the view, so a visible subcategory under a hidden parent still counts
        /// as hidden. For example, if a subcategory is shown in v but its parent is hidden, the
        /// first pass finds nothing and the second pass returns true. The walk ends with false once
        /// Parent yields null.
        /// </summary>
        public static bool IsHiddenCategory(Category cat, View v)
        {
            int category_id = cat.Id.IntegerValue;

            bool isHidden = false;
            for (; ; )
            {
                if (cat == null)
                {
                    break;
                }

                category_id = cat.Id.IntegerValue;
                // GetCategoryHidden can throw for some categories. The exception is swallowed and
                // the walk moves on to the parent.
                try
                {
                    isHidden = v.GetCategoryHidden(cat.Id);
                    if (isHidden)
                    {
                        break;
                    }
                }
                catch
                {

                }
                cat = cat.Parent;
            }

            return isHidden;
        }

        /// <summary>
        /// Returns RGBA components in the range 0 to 1. It starts from opaque mid grey (0.5, 0.5,
        /// 0.5, 1), which is also the result when material is null or nothing can be read. Later
        /// sources overwrite earlier ones: first the material color, then the transparency into w,
        /// then a four-element generic_diffuse value from the rendering asset, which replaces all
        /// four components.
        /// </summary>
        public static TalrinixUtils.VECTOR4D GetMaterialColor(Material material)
        {
            TalrinixUtils.VECTOR4D ret = new TalrinixUtils.VECTOR4D(0.5, 0.5, 0.5, 1);

            if (material != null)
            {
                try
                {
                    // With a valid color each byte is scaled to the range 0 to 1; a red of 255
                    // gives 1.0 and 128 gives about 0.502.
                    if (material.Color.IsValid)
                    {
                        ret.x = (double)material.Color.Red / 255.0;
                        ret.y = (double)material.Color.Green / 255.0;
                        ret.z = (double)material.Color.Blue / 255.0;
                    }
                    else
                    {
                        // When the color is not valid, the integer of this built-in parameter is
                        // unpacked with red in the lowest byte, green in the next and blue in the
                        // third. For a value of 0x0080FF this yields x = 255/255 = 1.0, y =
                        // 128/255 ≈ 0.502 and z = 0.
                        Parameter color = material.get_Parameter((BuiltInParameter)(-1002550));

                        if (color != null)
                        {
                            uint uvalue = (uint)color.AsInteger();
                            ret.x = (double)(uvalue & 255) / 255.0;
                            ret.y = (double)((uvalue >> 8) & 255) / 255.0;
                            ret.z = (double)((uvalue >> 16) & 255) / 255.0;
                        }
                    }

                }
                catch
                {

                }

                try
                {
                    // Transparency is read as a percentage and inverted into an alpha: a
                    // transparency of 30 gives w = (100 - 30) / 100 = 0.7, and 0 gives fully
                    // opaque 1.0.
                    ret.w = ((double)(100 - material.Transparency)) / 100.0;
                }
                catch
                {

                }

                // The rendering asset is read last, so a usable diffuse value there overrides the
                // color and alpha computed above.
                if (material.AppearanceAssetId != ElementId.InvalidElementId) {
                    AppearanceAssetElement aae = material.Document.GetElement(material.AppearanceAssetId) as AppearanceAssetElement;
                    if(aae != null)
                    {
                        Autodesk.Revit.DB.Visual.Asset asset = aae.GetRenderingAsset();
                        int nPropCount = asset.Size;

                        for (int nProp = 0; nProp < nPropCount; nProp++)
                        {
                            Autodesk.Revit.DB.Visual.AssetProperty p = asset.Get(nProp);

                            if(p.Type != Autodesk.Revit.DB.Visual.AssetPropertyType.APT_Boolean)
                            {
                                // Only a four-component double array property named
                                // generic_diffuse is used; every other property, including every
                                // boolean, is skipped. The loop does not stop at a match, so a
                                // later match would overwrite an earlier one.
                                if (p.Type == Autodesk.Revit.DB.Visual.AssetPropertyType.APT_DoubleArray4d && p.Name == "generic_diffuse")
                                {
                                    Type t = p.GetType();
                                    object v = null;

                                    // The value is fetched by reflection through a parameterless
                                    // Value property on the property's runtime type, so a type
                                    // without one is skipped without error. A DoubleArray of any
                                    // size other than four is ignored as well.
                                    try
                                    {
                                        var pi = t.GetProperty("Value");
                                        if (pi != null && pi.GetIndexParameters().Length == 0)
                                        {
                                            v = pi.GetValue(p);

                                            if (v is DoubleArray)
                                            {
                                                DoubleArray a = v as DoubleArray;
                                                if (a.Size == 4)
                                                {
                                                    ret.x = a[0];
                                                    ret.y = a[1];
                                                    ret.z = a[2];
                                                    ret.w = a[3];
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }



    /// <summary>
    /// Fills the three lists with one record per non-empty MEPSystem in the document, chosen by the
    /// system's runtime type. Each field is read in its own try block, so a getter that throws
    /// leaves only that field at its default. After reading, the record is registered with
    /// TalrinixLibInterface using the system's UniqueId and the collected values. The returned id
    /// is kept in UniqueId, and only then is the record appended. The lists are added to, never
    /// cleared.
    /// </summary>
    public static void GetAllSystems(Document doc, ref List<TalrinixUtils.MECHSYS> MechanicalSystemList, ref List<TalrinixUtils.ELECSYS> ElectricalSystemList, ref List<TalrinixUtils.PIPESYS> PipingSystemList)
        {
            // This outer try ends the whole scan silently if the collector, a registration call or
            // any code outside the inner try blocks throws. Records added up to that point stay in
            // the lists.
            try
            {
                FilteredElementCollector MEPSystemCollector = new FilteredElementCollector(doc);
                MEPSystemCollector.OfClass(typeof(MEPSystem));

                foreach (MEPSystem s in MEPSystemCollector)
                {
                    // Systems with no elements go into none of the three lists and are never
                    // registered.
                    if (s.IsEmpty)
                    {
                        continue;
                    }

                    Autodesk.Revit.DB.Mechanical.MechanicalSystem ms = s as Autodesk.Revit.DB.Mechanical.MechanicalSystem;
                    if (ms != null)
                    {
                        TalrinixUtils.MECHSYS vms = new TalrinixUtils.MECHSYS();
                        try
                        {
                            Parameter p1 = ms.get_Parameter(BuiltInParameter.RBS_DUCT_PIPE_SYSTEM_ABBREVIATION_PARAM);
                            
                            if (p1 != null)
                            {
                                vms.Abbreviation = p1.AsString();
                            }

                            // If the duct or pipe system abbreviation is empty, the general system
                            // abbreviation is tried instead.
                            if (vms.Abbreviation.Length == 0)
                            {
                                Parameter p3 = ms.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM);
                                if (p3 != null)
                                {
                                    vms.Abbreviation = p3.AsString();
                                }
                            }
                        }
                        catch
                        {

                        }

                        try
                        {
                            // The equipment name is copied only when both the equipment and its
                            // name are non-null; otherwise the field keeps its default.
                            if (ms.BaseEquipment != null && ms.BaseEquipment.Name != null)
                                vms.BaseEquipment = ms.BaseEquipment.Name;
                        }
                        catch
                        {

                        }

                        try
                        {
                            vms.Name = s.Name;
                        }
                        catch
                        {

                        }

                        try
                        {
                            vms.Type = ms.SystemType;
                        }
                        catch
                        {

                        }

                        try
                        {
                            vms.Flow = ms.GetFlow();
                        }
                        catch
                        {

                        }

                        try
                        {
                            // PressureLossOfCriticalPath is read through the base MEPSystem
                            // reference s, not the typed cast.
                            vms.PressureLossOfCriticalPath = s.PressureLossOfCriticalPath;
                        }
                        catch
                        {

                        }

                        try
                        {
                            vms.StaticPressure = ms.GetStaticPressure();
                        }
                        catch
                        {

                        }

                        try
                        {
                            // GetSystemElements supplies the member elements; if it throws,
                            // Elements keeps its default.
                            vms.Elements = TalrinixUtils.GetSystemElements(ms);
                        }
                        catch
                        {

                        }

                        try
                        {
                            vms.Id = s.Id;
                        }
                        catch
                        {

                        }

                        // GetTalrinixMechanicalSystemType translates the Revit system type before
                        // registration, and the value the library returns replaces UniqueId on the
                        // record.
                        vms.UniqueId = TalrinixLibInterface.VLIBCreateMechanicalSystem(s.UniqueId, vms.Name, TalrinixUtils.GetTalrinixMechanicalSystemType(vms.Type), vms.BaseEquipment, vms.Abbreviation, vms.PressureLossOfCriticalPath, vms.Flow, vms.StaticPressure);

                        MechanicalSystemList.Add(vms);
                    }

                    // Each cast is tested on its own rather than in an else chain; a record is
                    // added only to the list whose type matches its cast.
                    Autodesk.Revit.DB.Electrical.ElectricalSystem es = s as Autodesk.Revit.DB.Electrical.ElectricalSystem;
                    if (es != null)
                    {
                        TalrinixUtils.ELECSYS elecs = new TalrinixUtils.ELECSYS();

                        try
                        {
                            // Electrical systems read only the general abbreviation parameter,
                            // with no duct or pipe lookup before it.
                            Parameter p1 = es.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM);
                            if (p1 != null)
                            {
                                elecs.Abbreviation = p1.AsString();
                            }

                        }
                        catch
                        {

                        }

                        try
                        {
                            if (es.BaseEquipment != null && es.BaseEquipment.Name != null)
                                elecs.BaseEquipment = es.BaseEquipment.Name;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.Name = s.Name;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.Type = es.SystemType;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.CircuitType = es.CircuitType;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.PressureLossOfCriticalPath = s.PressureLossOfCriticalPath;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.ApparentCurrent = es.ApparentCurrent;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.ApparentCurrentPhaseA = es.ApparentCurrentPhaseA;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.ApparentCurrentPhaseB = es.ApparentCurrentPhaseB;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.ApparentCurrentPhaseC = es.ApparentCurrentPhaseC;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.ApparentLoad = es.ApparentLoad;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.ApparentLoadPhaseA = es.ApparentLoadPhaseA;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.ApparentLoadPhaseB = es.ApparentLoadPhaseB;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.ApparentLoadPhaseC = es.ApparentLoadPhaseC;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.BalancedLoad = es.BalancedLoad;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.GroundConductorsNumber = es.GroundConductorsNumber;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.HotConductorsNumber = es.HotConductorsNumber;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.LoadClassifications = es.LoadClassifications;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.LoadName = es.LoadName;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.NeutralConductorsNumber = es.NeutralConductorsNumber;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.PolesNumber = es.PolesNumber;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.PowerFactor = es.PowerFactor;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.PowerFactorState = es.PowerFactorState;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.Rating = es.Rating;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.RunsNumber = es.RunsNumber;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.TrueCurrent = es.TrueCurrent;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.TrueCurrentPhaseA = es.TrueCurrentPhaseA;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.TrueCurrentPhaseB = es.TrueCurrentPhaseB;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.TrueCurrentPhaseC = es.TrueCurrentPhaseC;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.TrueLoad = es.TrueLoad;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.TrueLoadPhaseA = es.TrueLoadPhaseA;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.TrueLoadPhaseB = es.TrueLoadPhaseB;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.TrueLoadPhaseC = es.TrueLoadPhaseC;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.Voltage = es.Voltage;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.VoltageDrop = es.VoltageDrop;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.WireSizeString = es.WireSizeString;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.WireType = es.WireType;
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.Elements = TalrinixUtils.GetSystemElements(es);
                        }
                        catch
                        {

                        }

                        try
                        {
                            elecs.Id = s.Id;
                        }
                        catch
                        {

                        }

                        // CircuitType and PowerFactorState are passed as their integer values, and
                        // SystemType goes through GetTalrinixElectricalSystemType. Fields whose
                        // reads failed above are passed with their defaults. WireSizeString,
                        // WireType and Elements stay on the record only and are not arguments
                        // here.
                        elecs.UniqueId = TalrinixLibInterface.VLIBCreateElectricalSystem(
                            s.UniqueId, 
                            elecs.Name, 
                            TalrinixUtils.GetTalrinixElectricalSystemType(elecs.Type), 
                            (int)elecs.CircuitType, 
                            elecs.BaseEquipment, 
                            elecs.Abbreviation, 
                            elecs.ApparentCurrent,
                            elecs.ApparentCurrentPhaseA,
                            elecs.ApparentCurrentPhaseB,
                            elecs.ApparentCurrentPhaseC,
                            elecs.ApparentLoad,
                            elecs.ApparentLoadPhaseA,
                            elecs.ApparentLoadPhaseB,
                            elecs.ApparentLoadPhaseC,
                            elecs.BalancedLoad,
                            elecs.GroundConductorsNumber,
                            elecs.HotConductorsNumber,
                            elecs.NeutralConductorsNumber,
                            elecs.PolesNumber,
                            elecs.LoadClassifications,
                            elecs.LoadName,
                            elecs.PowerFactor,
                            (int)elecs.PowerFactorState,
                            elecs.Rating,
                            elecs.RunsNumber,
                            elecs.TrueCurrent,
                            elecs.TrueCurrentPhaseA,
                            elecs.TrueCurrentPhaseB,
                            elecs.TrueCurrentPhaseC,
                            elecs.TrueLoad,
                            elecs.TrueLoadPhaseA,
                            elecs.TrueLoadPhaseB,
                            elecs.TrueLoadPhaseC,
                            elecs.Voltage,
                            elecs.VoltageDrop );

                        ElectricalSystemList.Add(elecs);
                    }

                    Autodesk.Revit.DB.Plumbing.PipingSystem ps = s as Autodesk.Revit.DB.Plumbing.PipingSystem;
                    if (ps != null)
                    {
                        TalrinixUtils.PIPESYS vps = new TalrinixUtils.PIPESYS();

                        try
                        {
                            // Same abbreviation lookup as for mechanical systems: the duct or pipe
                            // abbreviation first, then the general abbreviation if that is empty.
                            Parameter p1 = ps.get_Parameter(BuiltInParameter.RBS_DUCT_PIPE_SYSTEM_ABBREVIATION_PARAM);

                            if (p1 != null)
                            {
                                vps.Abbreviation = p1.AsString();
                            }

                            if (vps.Abbreviation.Length == 0)
                            {
                                Parameter p3 = ps.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM);
                                if (p3 != null)
                                {
                                    vps.Abbreviation = p3.AsString();
                                }
                            }
                        }
                        catch
                        {

                        }

                        try
                        {
                            if (ps.BaseEquipment != null && ps.BaseEquipment.Name != null)
                                vps.BaseEquipment = ps.BaseEquipment.Name;
                        }
                        catch
                        {

                        }

                        try
                        {
                            vps.Name = s.Name;
                        }
                        catch
                        {

                        }

                        try
                        {
                            vps.Type = ps.SystemType;
                        }
                        catch
                        {

                        }

                        try
                        {
                            vps.Flow = ps.GetFlow();
                        }
                        catch
                        {

                        }

                        try
                        {
                            vps.PressureLossOfCriticalPath = s.PressureLossOfCriticalPath;
                        }
                        catch
                        {

                        }

                        try
                        {
                            vps.StaticPressure = ps.GetStaticPressure();
                        }
                        catch
                        {

                        }

                        try
                        {
                            // Fixture units are read only for piping systems and are passed as the
                            // last registration argument.
                            vps.FixtureUnits = ps.GetFixtureUnits();
                        }
                        catch
                        {

                        }

                        try
                        {
                            vps.Elements = TalrinixUtils.GetSystemElements(ps);
                        }
                        catch
                        {

                        }

                        try
                        {
                            vps.Id = s.Id;
                        }
                        catch
                        {

                        }

                        // GetTalrinixPlumbingSystemType translates the plumbing system type, and
                        // the returned id is stored before the record is added to
                        // PipingSystemList.
                        vps.UniqueId = TalrinixLibInterface.VLIBCreatePlumbingSystem(
                            s.UniqueId, 
                            vps.Name, 
                            TalrinixUtils.GetTalrinixPlumbingSystemType(vps.Type), 
                            vps.BaseEquipment, 
                            vps.Abbreviation, 
                            vps.PressureLossOfCriticalPath, 
                            vps.Flow, 
                            vps.StaticPressure,
                            vps.FixtureUnits
                            );

                        PipingSystemList.Add(vps);
                    }
                }                
            }
            catch
            {

            }            
        }

        /// <summary>
        /// Ungroups every group that a listed element belongs to, inside a single transaction, and
        /// adds up the member ids returned by each UngroupMembers call. A failure of one ungroup is
        /// ignored. An exception anywhere else rolls the transaction back, sets UngroupCount to 0
        /// and returns false. For example, one group with three listed members gives 3 after the
        /// first pass; the second pass adds nothing and the loop stops.
        /// </summary>
        public static bool UngroupAllElements(Document rvtDoc, List<Element> elements, out int UngroupCount)
        {
            bool success = true;
            UngroupCount = 0;

            Transaction trans = new Transaction(rvtDoc);

            trans.Start("Ungrouping all elements");

            try
            {
                int nLastUngroupCount;
                do
                {
                    // The loop ends only when a full pass adds nothing to the count. Null entries
                    // and groups deleted by an earlier ungroup are skipped.
                    nLastUngroupCount = UngroupCount;
                    foreach (Element e in elements)
                    {
                        if (e == null || !e.IsValidObject) continue;
                        // Elements with no group are skipped. For the rest, the owning group is
                        // looked up from its id and dissolved.
                        if(!e.GroupId.Equals(ElementId.InvalidElementId))
                        {
                            Group g = rvtDoc.GetElement(e.GroupId) as Group;
                            if (g != null)
                            {
                                try
                                {
                                    ICollection<ElementId> ids = g.UngroupMembers();

                                    UngroupCount += ids.Count;
                                }
                                catch
                                {

                                }

                            }
                        }
                        
                    }

                }
                while( UngroupCount != nLastUngroupCount);

                // The commit comes only after the passes stop changing the count, so every ungroup
                // from all passes is kept or rolled back together.
                trans.Commit();
            }
            catch
            {
                trans.RollBack();
                success = false;
                UngroupCount = 0;
            }

            return success;
        }

        /// <summary>
        /// Removes every geometry join between each listed element and the elements joined to it,
        /// inside one transaction, adding one to UnjoinCount for each successful UnjoinGeometry
        /// call. Null entries and join partners not found in the document are skipped, and a failed
        /// unjoin is ignored. If anything else throws, the transaction is rolled back, the count is
        /// reset to 0 and false is returned.
        /// </summary>
        public static bool UnjoinAllElements(Document rvtDoc, List<Element> elements, out int UnjoinCount)
        {
            bool success = true;
            UnjoinCount = 0;

            Transaction trans = new Transaction(rvtDoc);
            trans.Start("Unjoining all elements");
            try
            {
                foreach (Element e in elements)
                {
                    if (e != null)
                    {
                        foreach (ElementId id in JoinGeometryUtils.GetJoinedElements(rvtDoc, e))
                        {
                            Element e1 = rvtDoc.GetElement(id);
                            if (e1 != null)
                            {
                                try
                                {
                                    JoinGeometryUtils.UnjoinGeometry(rvtDoc, e, e1);
                                    UnjoinCount += 1;
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }

                trans.Commit();
            }
            catch
            {
                trans.RollBack();
                success = false;
                UnjoinCount = 0;
            }

            return success;
        }

        /// <summary>
        /// Removes the solid cuts involving each listed element, inside one transaction, counting
        /// each successful RemoveCutBetweenSolids call. The partners come from GetSolidsBeingCut
        /// for that element. Null entries and missing partners are skipped, and failed removals are
        /// ignored. An exception outside those calls rolls the transaction back, resets UncutCount
        /// to 0 and returns false.
        /// </summary>
        public static bool UncutAllElements(Document rvtDoc, List<Element> elements, out int UncutCount)
        {
            bool success = true;
            UncutCount = 0;

            Transaction trans = new Transaction(rvtDoc);
            trans.Start("Uncutting all elements");

            try
            {
                foreach (Element e in elements)
                {
                    if (e != null)
                    {
                        foreach (ElementId id in SolidSolidCutUtils.GetSolidsBeingCut(e))
                        {
                            Element e1 = rvtDoc.GetElement(id);
                            if (e1 != null)
                            {
                                try
                                {

                                    SolidSolidCutUtils.RemoveCutBetweenSolids(rvtDoc, e, e1);
                                    UncutCount += 1;


                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }

                trans.Commit();
            }
            catch
            {
                trans.RollBack();
                success = false;
                UncutCount = 0;
            }

            return success;
        }

        /// <summary>
        /// Turns one Revit mesh into a single TriangleMesh, flagged as not solid, and appends it to
        /// TriangleMeshList. Null meshes and meshes with no triangles add nothing. The color is
        /// opaque mid grey unless a material is found, first through the mesh's material id and
        /// then through its graphics style.
        /// </summary>
        public static void GetMeshTriangleMesh(Document rvtDoc, Mesh mesh, ref List<TalrinixUtils.TriangleMesh> TriangleMeshList, double _TessellateDetailLevel, Transform transform)
        {
            if ( mesh == null)
            {
                return;
            }

            if (mesh.NumTriangles < 1)
            {
                return;
            }

            TalrinixUtils.VECTOR4D MeshColor = new TalrinixUtils.VECTOR4D( 0.5, 0.5, 0.5, 1.0 );

            Material mtl = null;

            if (mtl == null && mesh.MaterialElementId != ElementId.InvalidElementId)
            {
                mtl = TalrinixUtils.GetMaterialFromMaterialElementId(rvtDoc, mesh.MaterialElementId);
            }


            if (mtl == null && mesh.GraphicsStyleId != ElementId.InvalidElementId)
            {
                mtl = TalrinixUtils.GetGraphicsStyleMaterial(rvtDoc, mesh.GraphicsStyleId);
            }


            if (mtl != null)
            {
                // The test is by material name, so a mesh whose material is named exactly Default
                // Light Source is dropped and nothing is added.
                if (mtl.Name == "Default Light Source")
                {
                    return;
                }

                // A material with an invalid id keeps the grey default instead of going through
                // GetMaterialColor.
                if(mtl.Id != ElementId.InvalidElementId)
                {
                    MeshColor = GetMaterialColor(mtl);
                }
                
            }

            // The mesh is transformed only when transform is not the identity. The mesh returned
            // by get_Transformed replaces the local reference before its triangles are added.
            if(!transform.IsIdentity)
            {
                mesh = mesh.get_Transformed(transform);
            }

            TalrinixUtils.TriangleMesh newTriMesh = new TalrinixUtils.TriangleMesh();
            newTriMesh.SetColor(MeshColor);
            newTriMesh.SetSolid(false);
            newTriMesh.AddTriangleMesh(mesh);
            TriangleMeshList.Add(newTriMesh);
        }

        /// <summary>
        /// Tessellates a solid into one TriangleMesh per distinct material and appends the
        /// non-empty ones to TriangleMeshList. Faces are first grouped by material, then each group
        /// is triangulated and moved by transform when that is not the identity.
        /// </summary>
        public static void GetSolidTriangleMesh(Document rvtDoc, Solid solidin, ref List<TalrinixUtils.TriangleMesh> TriangleMeshList, double _TessellateDetailLevel, Transform transform, bool bSplitVolumes)
        {
            if (solidin == null)
            {
                return;
            }

            IList<Solid> solidsIn = null;

            if( solidsIn == null)
            {
                solidsIn = new List<Solid>();
                solidsIn.Add(solidin);
            }

            // SolidMaterialList, FacesMaterialList and MaterialDictionary stay in step: the
            // dictionary maps a material id to the index that material and its faces share in the
            // two lists.
            List<Material> SolidMaterialList = new List<Material>();
            List<FaceArray> FacesMaterialList = new List<FaceArray>();

            Dictionary<ElementId, int> MaterialDictionary = new Dictionary<ElementId, int>();

            foreach (Solid solid in solidsIn)
            {
                if (solid == null)
                {
                    return;
                }

                bool bHaveMaterial = false;

                // A material from the solid's graphics style claims every face of the solid at
                // once. Only when there is none are faces sorted one by one by GetFacesByMaterial,
                // which receives the three collections by ref.
                if (solid.GraphicsStyleId != ElementId.InvalidElementId)
                {
                    Material gmtl = TalrinixUtils.GetGraphicsStyleMaterial(rvtDoc, solid.GraphicsStyleId);

                    if (gmtl != null)
                    {
                        // Solids styled with the Default Light Source material are skipped and
                        // produce no triangles.
                        if (gmtl.Name == "Default Light Source")
                        {
                            continue;
                        }
                    }
                    if (gmtl != null && gmtl.Id != ElementId.InvalidElementId)
                    {
                        int nMaterialIndex = -1;
                        // A material already seen gets this solid's faces appended to its existing
                        // face array.
                        if (MaterialDictionary.TryGetValue(gmtl.Id, out nMaterialIndex))
                        {
                            foreach (Face face in solid.Faces)
                            {
                                FacesMaterialList[nMaterialIndex].Append(face);
                            }
                        }
                        else
                        {
                            FacesMaterialList.Add(solid.Faces);
                            SolidMaterialList.Add(gmtl);
                            // The new index is the dictionary size before insertion, so the first
                            // material gets 0 and the second gets 1, matching the positions just
                            // added to both lists.
                            int nNewIndex = MaterialDictionary.Count;
                            MaterialDictionary.Add(gmtl != null ? gmtl.Id : ElementId.InvalidElementId, nNewIndex);
                        }

                        bHaveMaterial = true;
                    }
                }

                if (!bHaveMaterial)
                {
                    TalrinixUtils.GetFacesByMaterial(rvtDoc, solid.Faces, ref FacesMaterialList, ref SolidMaterialList, ref MaterialDictionary);
                }
            }

            for (int index = 0; index < SolidMaterialList.Count; index++)
            {
                TalrinixUtils.TriangleMesh newTriMesh = new TalrinixUtils.TriangleMesh();

                TalrinixUtils.VECTOR4D MeshColor = GetMaterialColor(SolidMaterialList[index]);

                newTriMesh.SetColor(MeshColor);

                // Two passes over the same faces add all planar faces before the non-planar ones,
                // so planar triangles come first within each mesh.
                for (int pass = 0; pass < 2; pass++)
                {
                    foreach (Face f in FacesMaterialList[index])
                    {
                        PlanarFace pf = f as PlanarFace;

                        if ((pass == 0 && pf != null) || (pass == 1 && pf == null))
                        {
                            Mesh m = null;

                            // A negative _TessellateDetailLevel selects Revit's default
                            // triangulation; zero or more is passed to Triangulate as the level.
                            if (_TessellateDetailLevel >= 0)
                            {
                                m = f.Triangulate(_TessellateDetailLevel);
                            }
                            else
                            {
                                m = f.Triangulate();
                            }

                            if (m != null)
                            {
                                if (!transform.IsIdentity)
                                {
                                    m = m.get_Transformed(transform);
                                }

                                newTriMesh.AddTriangleMesh(m);
                            }
                        }
                    }
                }

                // A material whose faces yielded no triangles adds no entry to the output list.
                if (!newTriMesh.IsEmpty())
                {
                    TriangleMeshList.Add(newTriMesh);
                }
            }
        }

        /// <summary>
        /// Returns the lowest and highest Z among the vertices of every face triangulated at the
        /// default level, after applying transform when it is not the identity. For vertex heights
        /// 2, -1 and 5, the first vertex sets both bounds to 2, then ZMin becomes -1 and ZMax
        /// becomes 5. Returns false, with both outputs at 0, when no vertex was seen.
        /// </summary>
        public static bool GetSolidZRange(Solid solid, out double ZMin, out double ZMax, Transform transform )
        {
            ZMin = ZMax = 0;
            bool First = false;

            FaceArray farray = solid.Faces;
            if( farray != null)
            {
                foreach (Face f in farray)
                {
	                // The range comes from tessellation vertices, so for curved faces it follows
	                // the triangulated approximation rather than the exact surface.
	                Mesh m = f.Triangulate();

                    if(!transform.IsIdentity)
                    {
                        m = m.get_Transformed(transform);
                    }

                    foreach (XYZ v in m.Vertices)
                    {
                        if (!First)
                        {
                            ZMin = v.Z;
                            ZMax = v.Z;
                            First = true;
                        }

                        ZMin = Math.Min(ZMin, v.Z);
                        ZMax = Math.Max(ZMax, v.Z);
                    }
                }
            }
            return First;
        }

        /// <summary>
        /// Computes axis-aligned bounds in the coordinates after transform, the same way
        /// GetSolidZRange does but for X, Y and Z together. Returns false, with all six outputs at
        /// 0, when no face yields a vertex.
        /// </summary>
        public static bool GetSolidBounds(Solid solid, out double XMin, out double XMax, out double YMin, out double YMax, out double ZMin, out double ZMax, Transform transform)
        {
            XMin = XMax = YMin = YMax = ZMin = ZMax = 0;
            bool First = false;

            FaceArray farray = solid.Faces;
            if (farray != null)
            {
                foreach (Face f in farray)
                {
                    Mesh m = f.Triangulate();

                    if (!transform.IsIdentity)
                    {
                        m = m.get_Transformed(transform);
                    }

                    foreach (XYZ v in m.Vertices)
                    {
                        // The first vertex sets all six bounds, so the initial 0 never leaks into
                        // the result; a solid lying wholly between Z 10 and 12 reports 10 and 12,
                        // not 0 and 12.
                        if (!First)
                        {
                            XMin = v.X;
                            XMax = v.X;

                            YMin = v.Y;
                            YMax = v.Y;

                            ZMin = v.Z;
                            ZMax = v.Z;

                            First = true;
                        }

                        XMin = Math.Min(XMin, v.X);
                        XMax = Math.Max(XMax, v.X);

                        YMin = Math.Min(YMin, v.Y);
                        YMax = Math.Max(YMax, v.Y);

                        ZMin = Math.Min(ZMin, v.Z);
                        ZMax = Math.Max(ZMax, v.Z);
                    }
                }
            }
            return First;
        }

        /// <summary>
        /// Merges the Z ranges of all solids in the element's geometry, fetched with the given
        /// options, into one range. Returns false, with both outputs at 0, when none of the solids
        /// has a vertex. For solids spanning 0 to 3 and -2 to 1 the result is -2 to 3.
        /// </summary>
        public static bool GetElementZRange(Options opt, Element element, out double ZMin, out double ZMax, Transform transform)
        {
            bool First = false;

            ZMin = ZMax = 0;

            List<Solid> allsolids = new List<Solid>();

            // Reading the geometry with the caller's Options means the detail level and view set
            // in opt decide which solids are found.
            GeometryElement geom = element.get_Geometry(opt);

            if (geom != null)
            {
                foreach (GeometryObject geomObj in geom)
                {
                    // Solids are taken from the top level and from one level of instance geometry.
                    // Curves, meshes and other non-solid objects are ignored, and instances nested
                    // inside an instance's geometry are not entered.
                    GeometryInstance instance = geomObj as GeometryInstance;

                    if (instance == null)
                    {
                        Solid solid = geomObj as Solid;
                        if (solid != null)
                        {
                            allsolids.Add(solid);
                        }
                    }
                    else
                    {
                        // GetInstanceGeometry returns the instance's geometry already placed by
                        // the instance transform; transform is applied on top of that inside
                        // GetSolidZRange.
                        GeometryElement geometryElem = instance.GetInstanceGeometry();
                        if (geometryElem != null)
                        {
                            foreach (GeometryObject geometryObj in geometryElem)
                            {
                                Solid solid = geometryObj as Solid;
                                if (solid != null)
                                {
                                    allsolids.Add(solid);
                                }
                            }
                        }
                    }
                }
            }

            foreach (Solid solid in allsolids)
            {
                double ZMinSolid;
                double ZMaxSolid;

                if (GetSolidZRange(solid, out ZMinSolid, out ZMaxSolid, transform))
                {
                    // The first solid that yields a range sets the result. Solids with no vertices
                    // are skipped, so they cannot pull the range toward 0.
                    if(!First)
                    {
                        ZMin = ZMinSolid;
                        ZMax = ZMaxSolid;
                        First = true;
                    }
                    else
                    {
                        ZMin = Math.Min(ZMin, ZMinSolid);
                        ZMax = Math.Max(ZMax, ZMaxSolid);
                    }
                }
            }
            return First;
        }
    }
}
