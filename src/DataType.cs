namespace Torrimex.Navsuite.DataCommon
{
    /// <summary>
    /// The kinds of data that each have a schema of their own
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// Units of measure (UnitsML), held in Units.xml
        /// </summary>
        Units
    }
}
