using Autodesk.Revit.DB;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace IxraTor.Classes
{
    /// <summary>
    /// The JsonProperty names fix the JSON keys, so renaming these properties leaves the JSON
    /// unchanged.
    /// </summary>
    public class BIMPlotDetails
    {
        [JsonProperty("Vertex")]
        public List<XYZ> Vertex { get; set; } = null;

        [JsonProperty("Width")]
        public double Width { get; set; } = 0;

        [JsonProperty("Length")]
        public double Length { get; set; } = 0;

        /// <summary>
        /// Width and Length are taken to be in this unit, "inch" by default.
        /// </summary>
        [JsonProperty("Unit")]
        public string Unit { get; set; } = "inch";

        [JsonProperty("Scale")]
        public string Scale { get; set; }

        [JsonProperty("ProjectLocation")]
        public ProjectPosition projectPosition { get; set; } = null;

        [JsonProperty("SiteLocation")]
        public SiteLocation siteLocation { get; set; } = null;

        [JsonProperty("ProjectBasePoint")]
        public XYZ projectBasePoint { get; set; } = null;
    }

    public class SiteLocation
    {
        // Elevation of the site.
        public double Elevation { get; set; }
        // Latitude of the site.
        public double Latitude { get; set; }
        // Longitude of the site.
        public double Longitude { get; set; }
        // Name of the site.
        public string PlaceName { get; set; }
        // Time zone of the site.
        public double TimeZone { get; set; }
        //Name of the nearest weather station.
        public string WeatherStationName { get; set; }
    }
}
