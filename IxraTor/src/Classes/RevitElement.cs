/*
 * Holds one Revit element's integer id, name, IFC GUID, category and Revit XYZ vertices, with a
 * NodeStatus that starts as None.
 */
using Autodesk.Revit.DB;
using IxraTor.Enums;
using System.Collections.Generic;

namespace IxraTor.Classes
{
    class RevitElement
    {
        public int ElementId { get; set; }
        public string Name { get; set; }
        public string IfcGuid { get; set; }
        public string Category { get; set; }
        public List<XYZ> Vertices { get; set; }
        public NodeStatus Status { get; set; } = NodeStatus.None;
    }
}
