/*
 * Provides Revit helpers that save and export the active model (RVT, IFC, PDF, printing), list
 * views, sheets, levels, rooms and areas, and write a JSON model hierarchy. GenerateHierarchy
 * walks the levels from lowest to highest. Under each level it nests the rooms and areas on it,
 * and under those the elements that intersect a solid extruded from each boundary; it then adds
 * the level's remaining elements and a footprint from GetBimFootPrint, which merges the bounding
 * boxes of model elements into one rectangle. The printing helpers share the document's
 * PrintManager state: PrintSheet needs the print setting named by Global.DriverSettingName that
 * CreatePrintSetting saves, so CreatePrintSetting has to run first. The tolerance helpers at the
 * end all compare doubles through the shared _eps.
 */
#region Namespaces

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using BIM.IFC.Export.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using IxraTor;
using ZalteLinRevit.CommandClasses;
using ZalteLinRevit.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BIMPlotDetails = IxraTor.Classes.BIMPlotDetails;
using Hierarchy = IxraTor.Classes.Hierarchy;
using HierarchyResponse = IxraTor.Classes.HierarchyResponse;
using Polygon = IxraTor.Classes.Polygon;
using Vertex = IxraTor.Classes.Vertex;

#endregion

namespace ZalteLinRevit.Utilities
{
    internal static class RevitUtils
    {
        /// <summary>
        /// Absolute tolerance used by IsZero(double), and through it by IsEqual, Compare and
        /// BoundingBoxXyzContains. Doubles whose difference is below one billionth count as equal.
        /// </summary>
        private const double _eps = 1.0e-9;

        /// <summary>
        ///     Revit file save
        /// </summary>
        /// <param name="application"></param>
        /// <param name="rvtFilePath"></param>		
        internal static void SaveRevitFile(UIApplication application, string rvtFilePath)
        {
            // Overwriting is enabled so that an existing file at rvtFilePath is replaced. The
            // document saved is the one in the active UI document, not any other open document.
            var saveOptions = new SaveAsOptions();
            saveOptions.OverwriteExistingFile = true;
            application.ActiveUIDocument.Document.SaveAs(rvtFilePath, saveOptions);
        }

        /// <summary>
        ///     Generate IFC file
        /// </summary>
        /// <param name="application"></param>
        /// <param name="folder"></param>
        /// <param name="fileName"></param>
        internal static bool GenerateIFC(UIApplication application, string folder, string fileName)
        {
            var doc = application.ActiveUIDocument.Document;
            // The options are built before the transaction starts. SetIFCConfiguration only reads
            // settings and checks the mapping file on disk, so it needs no transaction.
            var ifcExportOptions = SetIFCConfiguration();
            // The export is run inside a transaction that is committed only when the export
            // succeeds; on an export error false tells the caller that the file was not written.
            using (var trans = new Transaction(doc, "IFC transaction"))
            {
                trans.Start();
                try
                {
                    // Writes fileName into folder. The whole model is covered, not just the
                    // current view, because the configuration sets VisibleElementsOfCurrentView
                    // and UseActiveViewGeometry to false.
                    doc.Export(folder, fileName, ifcExportOptions);
                }
                catch (Exception ex)
                {
                    return false;
                }
                trans.Commit();
            }
            return true;
        }

        /// <summary>
        ///     this IFC configure setting
        /// </summary>
        /// <returns></returns>
        internal static IFCExportOptions SetIFCConfiguration()
        {
            // Starts from the library's default configuration and then sets each option below
            // explicitly: IFC 2x3 Coordination View 2.0 with base quantities, internal and common
            // property sets, stored IFC GUIDs and site elevation, and without 2D elements,
            // schedules or user-defined property sets.
            var ifcConfiguration = IFCExportConfiguration.CreateDefaultConfiguration();
            ifcConfiguration.Name = "<ZalteLinExport>";
            ifcConfiguration.IFCVersion = IFCVersion.IFC2x3CV2;
            ifcConfiguration.SpaceBoundaries = 1;
            ifcConfiguration.ExportBaseQuantities = true;
            ifcConfiguration.SplitWallsAndColumns = false;
            ifcConfiguration.VisibleElementsOfCurrentView = false;
            ifcConfiguration.Use2DRoomBoundaryForVolume = false;
            ifcConfiguration.UseFamilyAndTypeNameForReference = true;
            ifcConfiguration.ExportInternalRevitPropertySets = true;
            ifcConfiguration.ExportIFCCommonPropertySets = true;
            ifcConfiguration.Export2DElements = false;
            ifcConfiguration.ExportPartsAsBuildingElements = false;
            ifcConfiguration.ExportBoundingBox = false;
            ifcConfiguration.ExportSolidModelRep = false;
            ifcConfiguration.ExportSchedulesAsPsets = false;
            ifcConfiguration.ExportUserDefinedPsets = false;
            ifcConfiguration.ExportUserDefinedPsetsFileName = "";
            ifcConfiguration.IncludeSiteElevation = true;
            ifcConfiguration.UseActiveViewGeometry = false;
            ifcConfiguration.ExportSpecificSchedules = false;
            ifcConfiguration.TessellationLevelOfDetail = 0.0;
            ifcConfiguration.StoreIFCGUID = true;
            ifcConfiguration.ExportRoomsInView = false;

            var ifcOptions = new IFCExportOptions();
            // The family mapping file is attached only when it exists on disk; when it is missing,
            // FamilyMappingFile is left unset rather than pointing at a missing path.
            if (File.Exists(Common.GetIfcMappingFile))
            {
                ifcOptions.FamilyMappingFile = Common.GetIfcMappingFile;
            }

            ElementId levelId = null;
            // UpdateOptions transfers the configuration into ifcOptions. The level id passed is
            // the null declared just above.
            ifcConfiguration.UpdateOptions(ifcOptions, levelId);

            return ifcOptions;
        }

        /// <summary>
        ///     filename required
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="filePath"></param>
        internal static string FilenameRequired(string fileName, string filePath, string label)
        {
            // The dialog opens pre-filled with the current name minus its extension, so "Plan.rvt"
            // shows as "Plan". ShowDialog blocks until the user closes the form, and _fileName
            // then holds whatever text was entered.
            FrmFilename frmFilename = new FrmFilename(label, Path.GetFileNameWithoutExtension(fileName));
            frmFilename.ShowDialog();
            // Adds ".rvt" when the entered name has another or no extension, so "Plan" becomes
            // "Plan.rvt" and "Plan.txt" becomes "Plan.txt.rvt". The comparison ignores case, so
            // "Plan.RVT" stays as it is.
            if (!string.Equals(Path.GetExtension(frmFilename._fileName), ".rvt", StringComparison.OrdinalIgnoreCase))
            {
                fileName = frmFilename._fileName + ".rvt";
            }
            else
            {
                fileName = frmFilename._fileName;
            }

            return fileName;
        }

        /// <summary>
        ///     Delete backup files of the given file that have the same creation time
        /// </summary>
        /// <param name="dirInfo"></param>
        /// <param name="filename"></param>
        internal static void DeleteBackupFiles(DirectoryInfo dirInfo, string filename)
        {
            // Only files with the .rvt extension in dirInfo itself are examined; subfolders are
            // not searched.
            var fileInfos = dirInfo.GetFiles("*.rvt"); // list all files in folder with .rvt
            foreach (var item in fileInfos)
            {
                // First filter: the candidate's base name must contain the target's base name.
                // Target "Plan.rvt" therefore matches "Plan.0003.rvt", but also "Plan.rvt" itself
                // and "OldPlan.rvt"; the checks below narrow this down.
                if (System.IO.Path.GetFileNameWithoutExtension(item.Name).Contains(System.IO.Path.GetFileNameWithoutExtension(filename))) // filename without extension is contains in selected folder file
                {
                    string fileBackupName = System.IO.Path.GetFileNameWithoutExtension(item.Name); // filename without extngension 
                    // A candidate goes on only if its base name still has a dot. "Plan.0003" has
                    // one at index 4; "Plan" and "OldPlan" have none and are kept.
                    var dotIndex = fileBackupName.IndexOf(".");
                    if (dotIndex != -1)
                    {
                        int backupNumber;
                        // Takes the first run of digits after the first dot, so "Plan.0003" gives
                        // "0003" and backupNumber 3. When no digit follows, the match value is
                        // empty, TryParse fails and backupNumber is 0, which keeps the file.
                        int.TryParse(System.Text.RegularExpressions.Regex.Match(fileBackupName.Substring(dotIndex + 1), @"\d+").Value, out backupNumber);
                        // Only backup numbers from 1 to 9999 qualify. "Plan.0000" (0) or a
                        // five-digit suffix such as "Plan.12345" is left alone.
                        if (backupNumber >= 1 && backupNumber < 10000)
                        {
                            // The candidate is deleted only when its creation time equals that of
                            // filename exactly. Copies created at any other moment survive even if
                            // their names match.
                            if (new FileInfo(filename).CreationTime == item.CreationTime) // compare filename creation time time and backup files creation time
                            {
                                System.IO.File.Delete(item.FullName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Get sheets info
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        internal static List<SheetsInfo> GetSheets(Document document)
        {
            // The result lists all printable floor plans sorted by name, followed by all printable
            // sheets sorted by "number-name". The two groups are sorted separately, so a sheet
            // never comes before a plan.
            var sheets = new List<SheetsInfo>();
            var viewCollector =
                new FilteredElementCollector(document)
                    .OfCategory(BuiltInCategory.OST_Views).WhereElementIsNotElementType();
            var views = new List<SheetsInfo>();
            if (viewCollector != null && viewCollector.GetElementCount() > 0)
            {
                // An exception while reading views ends the plan loop silently. Plans collected up
                // to that point are kept, and sheets are still gathered below.
                try
                {
                    foreach (Element elem in viewCollector)
                    {
                        // Only floor plan views that can be printed are taken. SheetType
                        // "FloorPlan" lets callers tell them from the "Sheet" entries added later.
                        if (elem is View && (elem as View).ViewType == ViewType.FloorPlan && (elem as View).CanBePrinted)
                        {
                            var view = (elem as View);
                            views.Add(new SheetsInfo { SheetId = elem.Id.IntegerValue, SheetName = view.Name, SheetType = "FloorPlan" });
                        }
                    }
                }
                catch
                {

                }
            }

            if (views.Count() > 0)
            {
                sheets.AddRange(views.OrderBy(x => x.SheetName).ToList());
            }
            // A fresh list holds the sheets, so they are sorted among themselves and appended
            // after the plans.
            views = new List<SheetsInfo>();
            viewCollector =
                new FilteredElementCollector(document)
                    .OfCategory(BuiltInCategory.OST_Sheets).WhereElementIsNotElementType();
            if (viewCollector != null && viewCollector.GetElementCount() > 0)
            {
                // Printable sheets only. A sheet numbered "A101" and named "Ground" becomes
                // "A101-Ground", and sorting uses this combined text, so sheets are ordered by
                // number first.
                views.AddRange(viewCollector.Cast<ViewSheet>().ToList().Where(x => x.CanBePrinted)
                .Select(x => new SheetsInfo { SheetId = x.Id.IntegerValue, SheetName = x.SheetNumber + "-" + x.Name, SheetType = "Sheet" }));
            }

            if (views.Count() > 0)
            {
                sheets.AddRange(views.OrderBy(x => x.SheetName).ToList());
            }
            return sheets;
        }
        /// <summary>
        ///     Get level info
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        internal static List<LevelInfo> GetLevels(Document document)
        {
            // Each level becomes an entry with its integer id, name and IFC GUID; an empty model
            // gives an empty list.
            var levels = new List<LevelInfo>();
            var levelCollector =
                new FilteredElementCollector(document)
                    .OfCategory(BuiltInCategory.OST_Levels).WhereElementIsNotElementType();
            if (levelCollector != null && levelCollector.GetElementCount() > 0)
            {
                levels.AddRange(levelCollector.ToElements().ToList().Select(x => new LevelInfo { LevelId = x.Id.IntegerValue, LevelName = x.Name, IfcGuid = GetIFcGuid(x) }).ToList());
            }
            // Sorting is by name as text, not by elevation, so "Level 10" comes before "Level 2".
            return levels.OrderBy(x => x.LevelName).ToList();
        }

        internal static Level GetFirstLevel(Document document)
        {
            // Collects the level instances; the try below turns any failure, including an empty
            // filtered list, into a null result.
            var levelCollector =
      new FilteredElementCollector(document)
          .OfCategory(BuiltInCategory.OST_Levels).WhereElementIsNotElementType();
            try
            {
                if (levelCollector != null && levelCollector.GetElementCount() > 0)
                {
                    // Keeps levels at elevation zero or above, lowest first. Levels below zero are
                    // never returned.
                    var levels = levelCollector.Cast<Level>().ToList().Where(x => x.Elevation >= 0).OrderBy(y => y.Elevation).ToList();
                    // With two or more such levels, the second lowest is returned: elevations 0, 3
                    // and 6 give the level at 3. With exactly one, that level is returned. With
                    // none, levels[0] throws and the catch below leads to the null return.
                    return levels.Count > 1 ? levels[1] : levels[0];
                }
            }
            catch
            {
            }
            return null;
        }

        private static string GetIFcGuid(Element element)
        {
            // The IFC GUID parameter's display string is preferred, and its raw string is used
            // when the display string is null or empty. An element without the parameter yields ""
            // rather than null, so callers can assign the result directly.
            var parameter = element.get_Parameter(BuiltInParameter.IFC_GUID);
            if (parameter != null)
            {
                if (string.IsNullOrEmpty(parameter.AsValueString()))
                {
                    return parameter.AsString();
                }
                else
                {
                    return parameter.AsValueString();
                }
            }
            return "";

        }
        /// <summary>
        ///     Get Room name parameter
        /// </summary>
        /// <param name="element" type="Autodesk.Revit.DB.Element">
        ///     <para>
        ///         Element showd be type Room
        ///     </para>
        /// </param>
        /// <returns>
        ///     String Value
        /// </returns>
        private static string GetRoomName(Element element)
        {
            // Same fallback as GetIFcGuid, applied to the room name parameter. An element without
            // that parameter gives "".
            var parameter = element.get_Parameter(BuiltInParameter.ROOM_NAME);
            if (parameter != null)
            {
                if (string.IsNullOrEmpty(parameter.AsValueString()))
                {
                    return parameter.AsString();
                }
                else
                {
                    return parameter.AsValueString();
                }
            }
            return "";

        }

        /// <summary>
        /// Revit model hirerachy
        /// </summary>
        /// <param name="document"></param>
        /// <param name="path"></param>
        internal static bool GenerateHierarchy(Document document, string path)
        {
            try
            {

                // One root node per level; the list is serialized as the Children of the response
                // at the end.
                var hierarchies = new List<Hierarchy>();
                FilteredElementCollector levelCollector = new FilteredElementCollector(document);
                IList<Element> levels = levelCollector.OfClass(typeof(Level)).ToElements();
                // Levels are sorted by elevation, so the JSON lists them from bottom to top.
                var elementLevels = levels.ToList().Cast<Level>().OrderBy(x => x.Elevation).ToList();

                // All spatial elements of the model are read once. Their solids and intersecting
                // elements are computed once in GetSpatialElementInfos and then split by level
                // inside the loop.
                var spatialElements = new FilteredElementCollector(document).OfClass(typeof(SpatialElement)).Cast<SpatialElement>().ToList();
                List<SpatialElementInfo> spatialInfos = GetSpatialElementInfos(document, spatialElements);

                for (int i = 0; i < elementLevels.Count; i++)
                {
                    var level = elementLevels[i];
                    Hierarchy levelHierarchy = new Hierarchy
                    {
                        Category = "Level",
                        Id = level.Id.IntegerValue.ToString(),
                        Text = level.Name,
                        Description = level.Name,
                        IfcGuid = GetIFcGuid(level),
                        ElementProperties = RetrieveElementProperties(level),
                        Children = new List<Hierarchy>()
                    };
                    // Starts with every non-type element hosted on this level. Elements placed
                    // under a room or area are removed from it after the spatial loop.
                    var elementsForLevel = GetAllElementsBelongToLevel(level, document);
                    // Collects the ids of the spatial elements and of the elements nested under
                    // them on this level, so that they are not repeated as direct children of the
                    // level.
                    var elementsUsed = new List<int>();
                    if (spatialInfos != null && spatialInfos.Count() > 0)
                    {
                        // Spatial elements are assigned to the level whose id equals their
                        // LevelId.
                        List<SpatialElementInfo> spatialInfosForLevel = spatialInfos.Where(x => x.spatialElement.LevelId == level.Id).ToList();
                        foreach (var spatialInfo in spatialInfosForLevel)
                        {
                            var spatial = spatialInfo.spatialElement;
                            // Anything that is not an Area is labelled "Room", whatever its actual
                            // SpatialElement subtype.
                            string category = spatial is Area ? "Area" : "Room";
                            Hierarchy spatialHierarchy = new Hierarchy
                            {
                                Category = category,
                                Id = spatial.Id.IntegerValue.ToString(),
                                Text = spatial.Name,
                                Description = spatial.Name,
                                IfcGuid = GetIFcGuid(spatial),
                                ElementProperties = RetrieveElementProperties(spatial),
                                Children = new List<Hierarchy>(),
                                Polygon = spatialInfo.polygon
                            };
                            elementsUsed.Add(spatial.Id.IntegerValue);
                            // Each child info becomes a nested node that carries its own polygon
                            // and its own intersecting elements, one level deeper than the parent
                            // room or area.
                            if (spatialInfo.ChildrenElements != null)
                            {
                                foreach (var childElement in spatialInfo.ChildrenElements)
                                {
                                    var childSpatial = childElement.spatialElement;
                                    string spatialInfoCategory = childSpatial is Area ? "Area" : "Room";
                                    Hierarchy childHierarchy = new Hierarchy
                                    {
                                        Category = spatialInfoCategory,
                                        Id = childSpatial.Id.IntegerValue.ToString(),
                                        Text = childSpatial.Name,
                                        Description = childSpatial.Name,
                                        IfcGuid = GetIFcGuid(childSpatial),
                                        ElementProperties = RetrieveElementProperties(childSpatial),
                                        Children = new List<Hierarchy>(),
                                        Polygon = childElement.polygon
                                    };
                                    elementsUsed.Add(childSpatial.Id.IntegerValue);
                                    if (childElement.IntersectedElements != null)
                                    {
                                        foreach (var ele in childElement.IntersectedElements)
                                        {
                                            Hierarchy elementHierarchy = new Hierarchy
                                            {
                                                Category = ele.Category.Name,
                                                Id = ele.Id.IntegerValue.ToString(),
                                                Text = ele.Name,
                                                Description = ele.Name,
                                                IfcGuid = GetIFcGuid(ele),
                                                ElementProperties = RetrieveElementProperties(ele),
                                                Children = new List<Hierarchy>()
                                            };
                                            childHierarchy.Children.Add(elementHierarchy);
                                            elementsUsed.Add(ele.Id.IntegerValue);
                                        }
                                    }
                                    spatialHierarchy.Children.Add(childHierarchy);
                                }
                            }
                            // Elements that intersect the room or area solid become its children.
                            // An element crossing two rooms on this level is added under each of
                            // them.
                            if (spatialInfo.IntersectedElements != null)
                            {
                                foreach (var ele in spatialInfo.IntersectedElements)
                                {
                                    Hierarchy elementHierarchy = new Hierarchy
                                    {
                                        Category = ele.Category.Name,
                                        Id = ele.Id.IntegerValue.ToString(),
                                        Text = ele.Name,
                                        Description = ele.Name,
                                        IfcGuid = GetIFcGuid(ele),
                                        ElementProperties = RetrieveElementProperties(ele),
                                        Children = new List<Hierarchy>()
                                    };
                                    spatialHierarchy.Children.Add(elementHierarchy);
                                    elementsUsed.Add(ele.Id.IntegerValue);
                                }
                            }
                            levelHierarchy.Children.Add(spatialHierarchy);
                        }
                    }
                    // Only needed when something was placed under a spatial element; otherwise
                    // elementsForLevel stays whole.
                    if (elementsUsed.Count() > 0)
                    {
                        // Removes every element whose id was recorded above. A wall listed under a
                        // room, for example, does not also appear as a direct child of the level.
                        elementsForLevel.RemoveAll(x => elementsUsed.Where(y => y == x.Id.IntegerValue).Count() > 0);
                    }

                    // What remains (elements on the level that intersect no room or area solid) is
                    // attached directly to the level node.
                    foreach (var ele in elementsForLevel)
                    {
                        Hierarchy elementsBelongLevel = new Hierarchy
                        {
                            Category = ele.Category.Name,
                            Id = ele.Id.IntegerValue.ToString(),
                            Text = ele.Name,
                            Description = ele.Name,
                            IfcGuid = GetIFcGuid(ele),
                            ElementProperties = RetrieveElementProperties(ele),
                            Children = new List<Hierarchy>()
                        };
                        levelHierarchy.Children.Add(elementsBelongLevel);
                    }
                    hierarchies.Add(levelHierarchy);
                }
                // Any failure while writing the file, GetBimFootPrint throwing on an empty model
                // among them, returns false, and no file is produced.
                try
                {
                    // The footprint is built with isDrawPipe false, so writing the hierarchy never
                    // adds pipes to the model.
                    HierarchyResponse response = new HierarchyResponse
                    {
                        IsSuccess = true,
                        Message = "success",
                        Children = hierarchies,
                        BIMFootPrint = GetBimFootPrint(document,false),
                    };
                    // File.CreateText replaces any existing file at path.
                    using (StreamWriter wr = File.CreateText(path))
                    {
                        // A default serializer is used, so the property names and formatting come
                        // from the library defaults.
                        JsonSerializer ser = new JsonSerializer();
                        ser.Serialize(wr, response);
                    }
                    return true;
                }
                catch
                {
                    return false;
                }

            }
            catch (Exception exp)
            {
                return false;
            }
        }

        private static List<SpatialElementInfo> GetSpatialElementInfos(Document document, List<SpatialElement> spatialElements)
        {
            // Produces one info per spatial element, in the order given, whether or not geometry
            // could be built for it.
            List<SpatialElementInfo> spatialInfos = new List<SpatialElementInfo>();
            foreach (var spatial in spatialElements)
            {
                Polygon polygon;
                // The boundary polygon comes back through the out parameter and the extruded solid
                // as the return value; both may be null.
                var spatialGeometry = CreateSpatialGeometry(spatial, out polygon);
                SpatialElementInfo info = new SpatialElementInfo
                {
                    SpatialId = spatial.Id.IntegerValue,
                    spatialElement = spatial,
                    ChildrenElements = new List<SpatialElementInfo>(),
                    polygon = polygon,
                };
                // When no solid could be made, spatialGeometry and IntersectedElements stay unset,
                // and the null checks in GenerateHierarchy skip them.
                if (spatialGeometry != null)
                {
                    info.spatialGeometry = spatialGeometry;
                    // The intersection search is limited to elements on the same level as the
                    // spatial element.
                    info.IntersectedElements = GetIntersectedElement(document, spatial.LevelId, spatialGeometry);
                }
                spatialInfos.Add(info);
            }
            return spatialInfos;
        }

        /// <summary>
        /// The extrusion height defaults to 10 in Revit's internal length unit, which is feet.
        /// </summary>
        private static Solid CreateSpatialGeometry(SpatialElement spatialElement, out Polygon polygon, double zLength = 10.0)
        {
            polygon = null;
            try
            {
                // Default boundary options are used. Each inner list is one closed loop of
                // segments around the room or area.
                IList<IList<BoundarySegment>> boundaries = spatialElement.GetBoundarySegments(new SpatialElementBoundaryOptions());
                List<Polygon> polygons = new List<Polygon>();
                TessellatedShapeBuilder builder = new TessellatedShapeBuilder();
                builder.OpenConnectedFaceSet(true);
                List<CurveLoop> curveLoops = new List<CurveLoop>();
                if (boundaries != null && boundaries.Count() > 0)
                {
                    foreach (var boundary in boundaries)
                    {
                        List<Curve> curves = new List<Autodesk.Revit.DB.Curve>();
                        List<Vertex> vertexes = new List<Vertex>();
                        // Each segment adds both its start and end point, so every corner appears
                        // twice: a four-sided room gives 8 vertices, with each segment's end equal
                        // to the next one's start.
                        foreach (var curveReg in boundary)
                        {
                            var curve = curveReg.GetCurve();
                            curves.Add(curve);
                            vertexes.Add(new Vertex { XCoord = curve.GetEndPoint(0).X, YCoord = curve.GetEndPoint(0).Y, ZCoord = curve.GetEndPoint(0).Z });
                            vertexes.Add(new Vertex { XCoord = curve.GetEndPoint(1).X, YCoord = curve.GetEndPoint(1).Y, ZCoord = curve.GetEndPoint(1).Z });
                        }
                        // A loop that CurveLoop.Create rejects is left out of the solid, but its
                        // vertices are still added to polygons below.
                        try
                        {
                            var curveLoop = CurveLoop.Create(curves);
                            curveLoops.Add(curveLoop);

                        }
                        catch (Exception exp)
                        {
                        }
                        polygons.Add(new Polygon { Vertexes = vertexes });
                    }
                    // Only the first loop's vertices are returned as the polygon; any further
                    // loops shape the solid alone.
                    polygon = polygons.FirstOrDefault();

                    if (curveLoops.Count() > 0)
                    {
                        // All accepted loops are extruded together upward along +Z by zLength. The
                        // method returns null when no loop was accepted, when there were no
                        // boundaries, or when any step throws.
                        return GeometryCreationUtilities.CreateExtrusionGeometry(curveLoops, new XYZ(0, 0, 100), zLength);
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
        private static List<Element> GetIntersectedElement(Document doc, ElementId levelId, Solid solid)
        {
            try
            {
                // Two filters combine: elements on the given level, and among those only elements
                // whose geometry intersects the solid.
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                ElementLevelFilter levelFilter = new ElementLevelFilter(levelId);
                return collector.WherePasses(levelFilter)
                    .WherePasses(new ElementIntersectsSolidFilter(solid)).ToList();
            }
            catch
            {
                // Returns null rather than an empty list on any error, so callers must check for
                // null, as GetSpatialElementInfos and GenerateHierarchy do.
                return null;
            }
        }

        /// <summary>
        /// Get All Elements are in level
        /// </summary>
        /// <param name="level"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        internal static List<Element> GetAllElementsBelongToLevel(Level level, Document document)
        {
            try
            {

                // Element types are excluded, and so is the category with the id given as a
                // literal below.
                var elementLevelFilter = new ElementLevelFilter(level.Id);
                // Elements whose category is null are left out, as in the footprint.
                return new FilteredElementCollector(document).WherePasses(elementLevelFilter).WhereElementIsNotElementType().ToElements().ToList().Where(x => x.Category != null && x.Category.Id.IntegerValue != -2000079).ToList();
            }
            catch
            {
                // An empty list on failure lets GenerateHierarchy iterate without a null check.
                return new List<Element>();
            }
        }

        /// <summary>
        ///     Get room info
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        internal static List<LevelInfo> GetLevelsAndRoom(Document document)
        {
            var levels = new List<LevelInfo>();
            var levelCollector = new FilteredElementCollector(document);
            // Levels are processed in collector order and are not sorted, unlike in GetLevels and
            // GenerateHierarchy.
            IList<Element> objectList = levelCollector.OfClass(typeof(Level)).ToElements();
            var spatialElements = new FilteredElementCollector(document).OfClass(typeof(SpatialElement)).Cast<SpatialElement>();

            // Areas: spatial elements whose category name is "Areas" and which have a positive
            // area. Matching by category name depends on the display language.
            var areas = spatialElements.Where(x => x.Category.Name == "Areas" && x.Area > 0).ToList();

            // Every spatial element outside the "Areas" category is treated as a room from here
            // on. ToList fixes the filtered set before it is scanned once per level.
            spatialElements = spatialElements.Where(x => x.Category.Name != "Areas").ToList();

            foreach (Element e in objectList)
            {
                if (e is Level)
                {
                    var level = e as Level;
                    var roomInfos = new List<IxraTor.Classes.Room>();
                    var areaInfos = new List<IxraTor.Classes.Area>();

                    if (level != null)
                    {
                        if (spatialElements != null)
                        {
                            foreach (var spElement in spatialElements)
                            {
                                // Rooms are matched by level id and must have a positive area.
                                // Unplaced or unenclosed rooms report zero area and are therefore
                                // skipped.
                                if (spElement.LevelId.IntegerValue == e.Id.IntegerValue && spElement.Area > 0)
                                {
                                    // The room name and number are joined with a space: "Kitchen"
                                    // and "101" become "Kitchen 101". A room without a name
                                    // parameter gives " 101".
                                    roomInfos.Add(new IxraTor.Classes.Room
                                    {
                                        RoomId = spElement.Id.IntegerValue,
                                        RoomName = GetRoomName(spElement) + " " + spElement.Number,
                                        IfcGuid = GetIFcGuid(spElement),
                                        Vertices = PointInPolyExtensions.MaakPuntArray(spElement)
                                    });


                                }
                            }
                        }
                        // The areas were filtered to positive area once above; here they are only
                        // matched to the level.
                        foreach (var spElement in areas.Where(x => x.LevelId.IntegerValue == e.Id.IntegerValue).ToList())
                        {
                            var area = spElement as Area;
                            IxraTor.Classes.Area areaInfo = new IxraTor.Classes.Area
                            {
                                AreaId = spElement.Id.IntegerValue,
                                AreaName = spElement.Name,
                                IfcGuid = GetIFcGuid(spElement),
                                Vertices = PointInPolyExtensions.MaakPuntArray(area)
                            };
                            areaInfos.Add(areaInfo);
                        }
                    }
                    // Every level gets an entry, including levels with empty Rooms and Areas
                    // lists.
                    levels.Add(new LevelInfo
                    {
                        LevelId = e.Id.IntegerValue,
                        LevelName = e.Name,
                        Rooms = roomInfos,
                        Areas = areaInfos,
                        IfcGuid = GetIFcGuid(e)
                    });
                }
            }
            return levels;
        }

        private static List<Vertex> GetVertices(List<XYZ> vertices)
        {
            // One Vertex per XYZ, in the same order, with the coordinates copied unchanged.
            List<Vertex> vertexes = new List<Vertex>();
            foreach (XYZ point in vertices)
            {
                vertexes.Add(new Vertex { XCoord = point.X, YCoord = point.Y, ZCoord = point.Z });
            }
            return vertexes;
        }

        /// <summary>
        ///     Get print setting
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        internal static PrintSetting PrintSettingGet(Document doc)
        {
            // Returns the first print setting whose name equals Global.DriverSettingName, ignoring
            // case, since both names are upper-cased. Returns null when none matches.
            foreach (ElementId id in doc.GetPrintSettingIds())
            {
                var printSetting = doc.GetElement(id) as PrintSetting;
                if (Global.DriverSettingName.ToUpper() == printSetting.Name.ToUpper())
                {
                    return printSetting;
                }
            }
            return null;
        }

        /// <summary>
        ///     Create Print Setting
        /// </summary>
        /// <param name="document"></param>
        internal static void CreatePrintSetting(Document document)
        {
            // Acts only when no setting with that name exists, so repeated calls neither duplicate
            // nor overwrite it.
            if (PrintSettingGet(document) == null)
            {
                var printManager = document.PrintManager;
                // The parameters are changed on the current print setting first; SaveAs below
                // stores this state under the new name.
                printManager.PrintSetup.CurrentPrintSetting.PrintParameters.ZoomType = ZoomType.Zoom;
                printManager.PrintSetup.CurrentPrintSetting.PrintParameters.PageOrientation = PageOrientationType.Portrait;
                printManager.PrintSetup.CurrentPrintSetting.PrintParameters.PaperPlacement = PaperPlacementType.Center;
                printManager.PrintSetup.CurrentPrintSetting.PrintParameters.HiddenLineViews = HiddenLineViewsType.VectorProcessing;
                printManager.PrintSetup.CurrentPrintSetting.PrintParameters.RasterQuality = RasterQualityType.High;
                printManager.PrintSetup.CurrentPrintSetting.PrintParameters.ReplaceHalftoneWithThinLines = true;
                printManager.PrintSetup.CurrentPrintSetting.PrintParameters.MaskCoincidentLines = true;
                printManager.PrintSetup.CurrentPrintSetting.PrintParameters.HideScopeBoxes = true;
                printManager.PrintSetup.CurrentPrintSetting.PrintParameters.HideReforWorkPlanes = true;
                printManager.PrintSetup.CurrentPrintSetting.PrintParameters.HideCropBoundaries = true;
                // Picks the first paper size whose trimmed, lower-cased name contains "a0". When
                // there is none, the paper size is left as it is.
                var paperSize = printManager.PaperSizes.Cast<PaperSize>().Where(x => x.Name.ToLower().Trim().Contains("a0")).FirstOrDefault();
                if (paperSize != null)
                {
                    printManager.PrintSetup.CurrentPrintSetting.PrintParameters.PaperSize = paperSize;
                }

                // Saving the setting changes the document, so it runs inside its own transaction.
                using (Transaction trans = new Transaction(document, "CreatePrintSetting"))
                {
                    trans.Start();
                    printManager.PrintSetup.SaveAs(Global.DriverSettingName);
                    trans.Commit();
                }
            }
        }

        /// <summary>
        ///     Print sheet
        /// </summary>
        /// <param name="document"></param>
        /// <param name="viewSheet"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        internal static bool PrintSheetByRevitPdf(Document document, View viewSheet, string fileName = "")
        {
            try
            {
                // Exports in grayscale at 4000 DPI and 100% zoom, centered, with crop boundaries,
                // reference planes and scope boxes hidden.
                PDFExportOptions pdfOptions = new PDFExportOptions
                {
                    ZoomType = ZoomType.Zoom,
                    ColorDepth = ColorDepthType.GrayScale,
                    ExportQuality = PDFExportQualityType.DPI4000,
                    HideCropBoundaries = true,
                    FileName = System.IO.Path.GetFileNameWithoutExtension(fileName),
                    HideReferencePlane = true,
                    AlwaysUseRaster = false,
                    HideUnreferencedViewTags = false,
                    HideScopeBoxes = true,
                    MaskCoincidentLines = false,
                    PaperFormat = Autodesk.Revit.DB.ExportPaperFormat.Default,
                    PaperPlacement = Autodesk.Revit.DB.PaperPlacementType.Center,
                    ReplaceHalftoneWithThinLines = false,
                    RasterQuality = RasterQualityType.High,
                    ZoomPercentage = 100
                };


                // Only the given view is exported, so the call produces a single PDF.
                List<ElementId> eleIds = new List<ElementId>
                {
                    viewSheet.Id,
                };
                // The folder is fileName's directory and the name its base part: fileName
                // "out\Plan.pdf" writes into "out" with name "Plan".
                document.Export(Path.GetDirectoryName(fileName), eleIds, pdfOptions);
                return true;
            }
            catch (Exception exp)
            {
                // Any exception during setup or export gives false.
                return false;
            }
        }

        /// <summary>
        ///     Print sheet
        /// </summary>
        /// <param name="document"></param>
        /// <param name="viewSheet"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        internal static bool PrintSheet(Document document, View viewSheet, string fileName = "")
        {
            // Stays false when the view cannot be printed; then no print is attempted.
            var isDownloaded = false;
            var viewPrint = viewSheet;
            var pm = document.PrintManager;
            if (viewPrint.CanBePrinted)
            {
                // A SubTransaction can start only inside an open Transaction on the document, so
                // the caller must already have one running.
                using (SubTransaction subTransaction = new SubTransaction(document))
                {
                    subTransaction.Start();
                    // The driver is selected before the setting is assigned. PrintSettingGet
                    // returns the setting saved by CreatePrintSetting, or null if it was never
                    // created.
                    pm.SelectNewPrintDriver(Global.DriverName);
                    pm.PrintSetup.CurrentPrintSetting = PrintSettingGet(document);
                    var viewsPrint = new ViewSet();
                    viewsPrint.Insert(viewPrint);
                    // With PrintRange.Select the views in the current view/sheet set are printed,
                    // and that set is replaced below by this one view.
                    pm.PrintRange = PrintRange.Select;
                    var viewSheetSetting = pm.ViewSheetSetting;
                    var currentViewSheetSet = viewSheetSetting.CurrentViewSheetSet;
                    if (currentViewSheetSet is ViewSheetSet)
                    {
                        // A non-empty saved set is first cleared and saved, then set to the single
                        // view and saved again.
                        if (currentViewSheetSet.Views.Size > 0)
                        {
                            currentViewSheetSet.Views = new ViewSet();
                            viewSheetSetting.Save();
                        }
                        currentViewSheetSet.Views = viewsPrint;
                        viewSheetSetting.Save();
                    }
                    else if (currentViewSheetSet is InSessionViewSheetSet)
                    {
                        // An in-session set is first saved as the named set "ZalteLinPrinting",
                        // then given the single view.
                        viewSheetSetting.SaveAs("ZalteLinPrinting");
                        currentViewSheetSet.Views = viewsPrint;
                    }

                    pm.Apply();
                    // The result of SubmitPrint becomes the method's return value.
                    isDownloaded = pm.SubmitPrint();
                    subTransaction.Commit();
                }
            }
            return isDownloaded;
        }

        internal static PrintManager SetPrinterSetting(Document document, View viewSheet)
        {
            var pm = document.PrintManager;
            pm.SelectNewPrintDriver(Global.DriverName);
            // PrintRange.Current prints the current view, and the output goes to one combined
            // file.
            pm.PrintRange = PrintRange.Current;
            pm.PrintToFile = true;
            pm.CombinedFile = true;

            pm.PrintSetup.CurrentPrintSetting.PrintParameters.ZoomType = ZoomType.Zoom;
            pm.PrintSetup.CurrentPrintSetting.PrintParameters.PageOrientation = PageOrientationType.Portrait;
            pm.PrintSetup.CurrentPrintSetting.PrintParameters.PaperPlacement = PaperPlacementType.Center;
            pm.PrintSetup.CurrentPrintSetting.PrintParameters.HiddenLineViews = HiddenLineViewsType.VectorProcessing;
            pm.PrintSetup.CurrentPrintSetting.PrintParameters.RasterQuality = RasterQualityType.High;
            pm.PrintSetup.CurrentPrintSetting.PrintParameters.ReplaceHalftoneWithThinLines = true;
            pm.PrintSetup.CurrentPrintSetting.PrintParameters.MaskCoincidentLines = true;
            pm.PrintSetup.CurrentPrintSetting.PrintParameters.HideScopeBoxes = true;
            pm.PrintSetup.CurrentPrintSetting.PrintParameters.HideReforWorkPlanes = true;
            pm.PrintSetup.CurrentPrintSetting.PrintParameters.HideCropBoundaries = true;
            // paperSize holds a match from the title block name; letter is the fallback used when
            // there is no such match.
            PaperSize paperSize = null;
            PaperSize letter = null;
            // The fallback becomes the last paper size whose name contains "letter".
            foreach (PaperSize ps in pm.PaperSizes)
            {
                if(ps.Name.ToLower().Contains("letter"))
                {
                    letter = ps;
                }
            }
            if (viewSheet is ViewSheet)
            {
                // Finds the first title block among the elements of the sheet view; views that are
                // not sheets skip this search.
                var titleBlock = new FilteredElementCollector(document, viewSheet.Id).OfCategory(BuiltInCategory.OST_TitleBlocks).FirstElement() as FamilyInstance;
                if (titleBlock != null)
                {
                    // The first paper size whose name occurs in the title block name wins and ends
                    // the scan. Sizes containing "a1" seen before that replace the fallback. With
                    // a title block "Custom 30x42" and sizes Letter and A1, nothing matches and
                    // the fallback becomes A1.
                    foreach (PaperSize ps in pm.PaperSizes)
                    {
                        if (titleBlock.Name.ToLower().Contains(ps.Name.ToLower()))
                        {
                            paperSize = ps;
                            break;
                        }
                        if (ps.Name.ToLower().Contains("a1"))
                        {
                            letter = ps;
                        }
                    }
                }
            }
            // Priority: title block match first, then the fallback. If both are null, the paper
            // size stays unchanged.
            if (paperSize != null)
            {
                pm.PrintSetup.CurrentPrintSetting.PrintParameters.PaperSize = paperSize;
            }
            else if(letter != null)
            {
                pm.PrintSetup.CurrentPrintSetting.PrintParameters.PaperSize = letter;
            }

            // Apply runs in a SubTransaction, which again needs a Transaction already open on the
            // document.
            using (SubTransaction subTransaction = new SubTransaction(document))
            {
                subTransaction.Start();
                pm.Apply();
                subTransaction.Commit();
            }

            // The configured manager is returned; nothing is printed here.
            return pm;
        }

        /// <summary>
        ///     Is file is already open or not
        /// </summary>
        /// <param name="externalCommandData"></param>
        /// <param name="fileName"></param>
        /// <param name="drivePath"></param>
        /// <returns></returns>
        internal static bool IsFileAlreadyOpen(ExternalCommandData externalCommandData, string fileName, string drivePath)
        {
            // Scans every document open in the application and stops at the first match.
            bool flag = false;
            foreach (Document doc in externalCommandData.Application.Application.Documents)
            {
                // Both checks are substring tests on the full path, so fileName "Plan" also
                // matches a document named "OldPlan.rvt" in a folder containing drivePath.
                if (doc.PathName.Contains(fileName) && doc.PathName.Contains(drivePath))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// p is compared with Min and Max as stored; bb.Transform is not applied, so p must be in
        /// the box's own coordinates.
        /// </summary>
        public static bool BoundingBoxXyzContains(
               BoundingBoxXYZ bb,
               XYZ p)
        {
            // Every comparison is strict, so a point lying on the box boundary (within _eps on
            // any axis) is not counted as inside. Each axis is tested on its own.
            return 0 < Compare(p.X, bb.Min.X) && 0 < Compare(p.Y, bb.Min.Y) && 0 < Compare(p.Z, bb.Min.Z)
                && 0 < Compare(bb.Max.X, p.X) && 0 < Compare(bb.Max.Y, p.Y) && 0 < Compare(bb.Max.Z, p.Z);
        }
        public static bool IsZero(
    double a,
    double tolerance)
        {
            // The test is strict: with tolerance 0.1, a = 0.1 is not zero but a = 0.09 is.
            return tolerance > Math.Abs(a);
        }
        public static bool IsZero(double a)
        {
            return IsZero(a, _eps);
        }
        /// <summary>
        /// Absolute comparison: 1.0 and 1.0000000005 are equal, since their difference is below
        /// _eps.
        /// </summary>
        public static bool IsEqual(
           double a,
           double b)
        {
            return IsZero(b - a);
        }
        public static int Compare(
     double a,
     double b)
        {
            // Returns -1, 0 or 1. Compare(2, 3) gives -1, and Compare(1, 1 + 1e-10) gives 0.
            return IsEqual(a, b) ? 0 : (a < b ? -1 : 1);
        }

        public static int Compare(
     XYZ p,
     XYZ q)
        {
            // Ordering by X, then Y, then Z, each within _eps. (1, 5, 0) against (1, 2, 9) has
            // equal X and larger Y, so the result is 1.
            int d = Compare(p.X, q.X);

            if (0 == d)
            {
                d = Compare(p.Y, q.Y);

                if (0 == d)
                {
                    d = Compare(p.Z, q.Z);
                }
            }
            return d;
        }


        public static bool IsEqual(
     XYZ p,
     XYZ q)
        {
            // True only when all three coordinates are within _eps of each other.
            return 0 == Compare(p, q);
        }
        /// <summary>
        /// Gets the footprint details of the BIM model
        /// </summary>
        /// <param name="document"></param>
        /// <param name="isDrawPipe"></param>
        /// <returns></returns>
        public static BIMPlotDetails GetBimFootPrint(Document document, bool isDrawPipe)
        {
            BIMPlotDetails bimPlotDetails = null;
            // The first level is looked up on every call, but it is used only when pipes are
            // drawn.
            var firstLevel = GetFirstLevel(document);
            // Takes view-independent, non-type elements that have a category. It leaves out rooms,
            // areas, levels, views, sheets, lines, construction lines and the categories whose ids
            // are given as literals. Elements without a model bounding box are then dropped.
            var elements = new FilteredElementCollector(document).WhereElementIsNotElementType().WhereElementIsViewIndependent().
                 Where(e => e.Category != null && e.Category != document.Settings.Categories[BuiltInCategory.OST_Rooms]
                 && e.Category != document.Settings.Categories[BuiltInCategory.OST_Areas]
                 && e.Category.Id.IntegerValue != -2000079
                 && e.Category.Id.IntegerValue != -2000500
                 && e.Category.Id.IntegerValue != -2000501
                 && e.Category.Id.IntegerValue != -2001272
                 && e.Category.Id.IntegerValue != (int)BuiltInCategory.OST_Views
                 && e.Category.Id.IntegerValue != (int)BuiltInCategory.OST_Sheets
                 && e.Category.Id.IntegerValue != -2000573
                 && e.Category.Id.IntegerValue != -2001340
                 && e.Category.Id.IntegerValue != -2000055
                 && e.Category.Id.IntegerValue != (int)BuiltInCategory.OST_CLines
                 && e.Category.Id.IntegerValue != (int)BuiltInCategory.OST_Lines
                 && e.Category.Id.IntegerValue != -2000977
                 && e.Category.Id.IntegerValue != -2001271
                 && e.Category.Id.IntegerValue != (int)BuiltInCategory.OST_Rooms
                 && e.Category != document.Settings.Categories[BuiltInCategory.OST_Levels]
                 )
                 .Select(e => new { element = e, box = e.get_BoundingBox(null) })
                 .Where(x => x.box != null).ToList();
            List<BoundingBoxXYZ> boxes = elements.Select(x => x.box).ToList();
            // Merges all boxes into one, using the first box as the target that ExpandToContain
            // receives and that each step returns. On an empty list Aggregate throws
            // InvalidOperationException, so a model with no qualifying element makes the method
            // throw.
            var result = boxes.Aggregate((a, b) =>
            {
                JtBoundingBoxXyzExtensionMethods.ExpandToContain(a, b);
                return a;
            });
            var min = result.Min;
            var max = result.Max;
            List<XYZ> vertices = new List<XYZ>();

            // The corners form a rectangle at z = 0 that runs up the min-X edge, across the max-Y
            // edge and back down, so consecutive vertices share an edge.
            vertices.Add(new XYZ(min.X, min.Y, 0));
            vertices.Add(new XYZ(min.X, max.Y, 0));
            vertices.Add(new XYZ(max.X, max.Y, 0));
            vertices.Add(new XYZ(max.X, min.Y, 0));
            // Length is the Y extent and Width the X extent, each times 12 to turn feet into
            // inches. A box from (0,0) to (30,20) gives Length 240 and Width 360. Scale comes from
            // the active view, and the project position is taken at the internal origin.
            bimPlotDetails = new BIMPlotDetails
            {
                Length = vertices[0].DistanceTo(vertices[1]) * 12,
                Width = vertices[1].DistanceTo(vertices[2]) * 12,
                Vertex = vertices,
                Scale = document.ActiveView.Scale.ToString(),
                Unit = "inch",
                projectPosition = document.ActiveProjectLocation.GetProjectPosition(XYZ.Zero),
                siteLocation = new IxraTor.Classes.SiteLocation
                {
                    Elevation = document.SiteLocation.Elevation,
                    Latitude = document.SiteLocation.Latitude,
                    Longitude = document.SiteLocation.Longitude,
                    PlaceName = document.SiteLocation.PlaceName,
                    TimeZone = document.SiteLocation.TimeZone,
                    WeatherStationName = document.SiteLocation.WeatherStationName
                },
                projectBasePoint = getBasePoint(document)
            };
            // Pipes are drawn only on request; GenerateHierarchy passes false, so its export
            // leaves the model unchanged.
            if (isDrawPipe)
            {
                var pipeType = GetPipeType(document);
                var pipeSystemType = GetPipeSystemType(document);
                using (Transaction t = new Transaction(document, "DraqPipe"))
                {
                    t.Start();
                    // The four pipes follow the rectangle's edges in vertex order and close back
                    // at (min.X, min.Y). They use the first pipe type and system type found and
                    // are hosted on the level from GetFirstLevel.
                    Pipe.Create(document, pipeSystemType, pipeType, firstLevel.Id, new XYZ(min.X, min.Y, 0), new XYZ(min.X, max.Y, 0));
                    Pipe.Create(document, pipeSystemType, pipeType, firstLevel.Id, new XYZ(min.X, max.Y, 0), new XYZ(max.X, max.Y, 0));
                    Pipe.Create(document, pipeSystemType, pipeType, firstLevel.Id, new XYZ(max.X, max.Y, 0), new XYZ(max.X, min.Y, 0));
                    Pipe.Create(document, pipeSystemType, pipeType, firstLevel.Id, new XYZ(max.X, min.Y, 0), new XYZ(min.X, min.Y, 0));

                    t.Commit();
                }
            }
            return bimPlotDetails;
        }


        /// <summary>
        /// get base point info
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>

        private static XYZ getBasePoint(Document document)
        {
            // Returns the position of the project base point.
            BasePoint basePoint = BasePoint.GetProjectBasePoint(document);
            return basePoint.Position;
        }
        /// <summary>
        ///  Retrieve All element properties
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static List<IxraTor.Classes.ElementProperty> RetrieveElementProperties(Element element)
        {
            // One entry per parameter of the element. Parameters that share a definition name
            // produce repeated names.
            List<IxraTor.Classes.ElementProperty> elementProperties = new List<IxraTor.Classes.ElementProperty>();
            foreach (Parameter item in element.Parameters)
            {
                elementProperties.Add(new IxraTor.Classes.ElementProperty
                {
                    Name = item.Definition.Name,
                    Value = GetValueOfParameter(item),
                });
            }
            return elementProperties;
        }

        private static string GetValueOfParameter(Parameter parameter)
        {
            try
            {
                // A parameter without a value yields "" whatever its storage type.
                if (parameter.HasValue)
                {

                    if (parameter.StorageType == StorageType.ElementId)
                    {
                        // ElementId values are written as their integer, so the invalid id gives
                        // "-1".
                        return Convert.ToString(parameter.AsElementId().IntegerValue);
                    }
                    else if (parameter.StorageType == StorageType.Double)
                    {
                        // A double gives the formatted display string when there is one; otherwise
                        // it gives the raw value in internal units, converted with the current
                        // culture.
                        if (!string.IsNullOrEmpty(parameter.AsValueString()))
                        {
                            return parameter.AsValueString();
                        }
                        else
                        {
                            return Convert.ToString(parameter.AsDouble());
                        }
                    }
                    else if (parameter.StorageType == StorageType.Integer)
                    {
                        // Integer values are written as plain numbers, with no display formatting.
                        return Convert.ToString(parameter.AsInteger());
                    }
                    else
                    {
                        // All other storage types, strings among them, are read through
                        // AsValueString.
                        return parameter.AsValueString();
                    }
                }
                return "";
            }
            catch
            {
                // Any exception while reading the parameter is turned into "", so one bad
                // parameter does not stop RetrieveElementProperties.
                return "";
            }
        }

        private static string CreateBimInfoJson(string rootDirectory, BIMPlotDetails bimPlotDetails)
        {
            // The returned path names the file written.
            var filePath = Path.Combine(rootDirectory, "biminfo.json");
            try
            {
                // The file always has the fixed name biminfo.json, and each call replaces the
                // previous one.
                using (StreamWriter wr = File.CreateText(filePath))
                {
                    JsonSerializer ser = new JsonSerializer();
                    ser.Serialize(wr, bimPlotDetails);
                }
                return filePath;
            }
            catch
            {
                // An empty string signals failure, so callers test the result for emptiness before
                // using it as a path.
                return string.Empty;
            }
        }
        /// <summary>
        /// Get pipe type name
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private static ElementId GetPipeType(Document doc)
        {
            try
            {
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                // Returns the id of the first pipe type found. When there is none, FirstOrDefault
                // yields null, reading Id throws, and the catch returns null.
                return (from elem in collector.OfClass(typeof(PipeType)).WhereElementIsElementType() select elem).FirstOrDefault().Id;
            }
            catch (Exception exp)
            {
                return null;
            }
        }
        /// <summary>
        /// Get pipe system type
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private static ElementId GetPipeSystemType(Document doc)
        {
            try
            {
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                ICollection<Element> systemTypes = collector.OfClass(typeof(PipingSystemType)).ToList();
                // Same pattern for piping system types: the first one's id, or null when there is
                // none or the lookup fails.
                return systemTypes.FirstOrDefault().Id;
            }
            catch (Exception exp)
            {
                return null;
            }
        }

        private static string RemoveTruncatedString(string str)
        {
            // Replaces every upper-case 'Ñ' with 'N', so "ESPAÑA" becomes "ESPANA"; a lower-case
            // 'ñ' is left as it is.
            return str.Replace('Ñ', 'N');
        }
    }
}
