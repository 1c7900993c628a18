using System;
using System.IO;

namespace Torrimex.Navsuite.DataCommon
{
    /// <summary>
    /// Provides the locations of data files
    /// </summary>
    public static class DataDirectoryHelper
    {
        /// <summary>
        /// Returns the folder that holds the current schema's factory default files for a kind of data:
        /// Defaults/&lt;dataType&gt; under the application's base directory
        /// </summary>
        /// <param name="dataType"></param>
        public static string CurrentSchemaDefaultsPath(DataType dataType)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Defaults", dataType.ToString());
        }
    }
}
