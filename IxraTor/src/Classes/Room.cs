/*
 * Holds a room's long id, name, IFC GUID and Revit XYZ vertices; Status starts as NodeStatus.None
 * until set.
 */
using Autodesk.Revit.DB;
using IxraTor.Enums;
using System.Collections.Generic;

namespace IxraTor.Classes
{
    public class Room
    {
        public long RoomId { get; set; }

        public string RoomName { get; set; }
        public string IfcGuid { get; set; }

        public List<XYZ> Vertices { get; set; }

        public NodeStatus Status { get; set; } = NodeStatus.None;
    }
}
