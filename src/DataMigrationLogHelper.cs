using System.Diagnostics;

namespace Torrimex.Navsuite.GenericDataMigration
{
    /// <summary>
    /// Writes to the data migration log
    /// </summary>
    public static class DataMigrationLogHelper
    {
        /// <summary>
        /// Writes a message to the data migration log through the trace listeners
        /// </summary>
        /// <param name="message"></param>
        public static void LogMessage(string message)
        {
            Trace.WriteLine(message, "DataMigration");
        }
    }
}
