/*
 * Groups a level's id, name, IFC GUID and status (None by default) with its rooms and areas.
 */
using IxraTor.Classes;
using IxraTor.Enums;
using System.Collections.Generic;

namespace IxraTor
{
    public class LevelInfo
    {
        public long LevelId { get; set; }
        public string LevelName { get; set; }
        public NodeStatus Status { get; set; } = NodeStatus.None;
        public List<Room> Rooms { get; set; }
        public List<Area> Areas { get; set; }
        public string IfcGuid { get; set; }
    }
}
