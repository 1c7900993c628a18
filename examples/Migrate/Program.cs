using System.Diagnostics;
using System.IO;
using Torrimex.Navsuite.DataCommon;
using Torrimex.Navsuite.GenericDataMigration;

namespace Torrimex.Navsuite.Examples.Migrate
{
    /// <summary>
    /// Migrates the Units data of one folder into another, logging each step to the console.
    /// Usage: Migrate FROM_DIR TO_DIR
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the migration from args[0] to args[1]
        /// </summary>
        /// <param name="args"></param>
        public static void Main(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            GenericMigrator.Migrate(new DirectoryInfo(args[0]), new DirectoryInfo(args[1]), DataType.Units);
        }
    }
}
