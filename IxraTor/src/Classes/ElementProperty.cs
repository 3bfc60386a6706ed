namespace IxraTor.Classes
{
    /// <summary>
    /// A name and value pair, both kept as strings.
    /// </summary>
    public class ElementProperty
    {
        /// <summary>
        /// name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// value
        /// </summary>
        public string Value { get; set; }
    }
}
