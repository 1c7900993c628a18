using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using Torrimex.Navsuite.DatabaseServer;
using Torrimex.Navsuite.DataCommon;

namespace Torrimex.Navsuite.GenericDataMigration
{
    /// <summary>
    /// Provides methods to perform migration tasks
    /// </summary>
    public class GenericMigrator
    {
        /// <summary>
        /// Moves all files from 'migrationFromSubdirectory' to 'migrationToSubdirectory' where the target file does not exist
        /// and then replaces any missing files with ones from 'migrationToSubdirectory'
        /// </summary>
        /// <param name="migrationFromSubdirectory"></param>
        /// <param name="migrationToSubdirectory"></param>
        /// <param name="schemaDataType"></param>
        /// <remarks>
        /// If a schema version change is such that new permanent files are introduced then it will be possible to implement the default
        /// migration strategy for the changes using this method. In any other situation, the schema version change implementation will
        /// need to define its own strategy.
        /// </remarks>
        public static void Migrate(DirectoryInfo migrationFromSubdirectory, DirectoryInfo migrationToSubdirectory, DataType schemaDataType)
        {
            // Refresh everything
            migrationFromSubdirectory.Refresh();
            // Refresh drops cached state so the existence checks and file listings below see the
            // disk as it is now.
            migrationToSubdirectory.Refresh();
            // Generate a path to the current schemas
            string currentSchemaPath = DataDirectoryHelper.CurrentSchemaDefaultsPath(schemaDataType);
            // Copy any files from one subdirectory to the other - this will handle situations such as UnitsML where a new file is introduced
            string message = string.Format("Copying files from {0} to {1}", migrationFromSubdirectory.FullName, migrationToSubdirectory.FullName);
            DataMigrationLogHelper.LogMessage(message);
            // Copy all of fromDirectory to toDirectory where the target file doesn't exist
            foreach (FileInfo fromFileInfo in migrationFromSubdirectory.GetFiles())
            {
                string filename = fromFileInfo.Name;
                string targetFile = Path.Combine(migrationToSubdirectory.FullName, filename);
                // Checking for a directory too keeps CopyTo from failing when a folder has the
                // file's name; an existing target is never overwritten, so data already migrated
                // wins.
                if (!File.Exists(targetFile) && !Directory.Exists(targetFile))
                {
                    fromFileInfo.CopyTo(targetFile);
                    message = string.Format("Copied {0} to {1}", fromFileInfo.FullName, targetFile);
                    DataMigrationLogHelper.LogMessage(message);
                }
            }
            // Refresh again
            migrationToSubdirectory.Refresh();
            // Deal with partial writes
            message = "Recovering from partial writes";
            DataMigrationLogHelper.LogMessage(message);
            // Only file names present in the current schema defaults are recovered; any other file
            // in the target directory is left as it is.
            foreach (string defaultFile in Directory.GetFiles(currentSchemaPath))
            {
                string filename = Path.GetFileName(defaultFile);
                string dataFile = Path.Combine(migrationToSubdirectory.FullName, filename);
                // A partial write of "Units.xml" would sit beside it as "_Units.xml".
                string tempFile = Path.Combine(migrationToSubdirectory.FullName, "_" + filename);
                var dataSet = new DataSet();
                try
                {
                    // Run before the factory-default copy so a recoverable file, or its
                    // "_"-prefixed partial write, is used; if the defaults went first, the data
                    // file would already exist and recovery would never be needed.
                    DatabaseFacade.Instance.SafeLoadDataSet(dataSet, dataFile, tempFile, null);
                    message = string.Format("Ensured that a valid {0} exists", dataFile);
                    DataMigrationLogHelper.LogMessage(message);
                }
                // A data file that is there but can neither be read nor recovered stops the
                // migration with its error, rather than being kept as if it were valid.
                catch when (!File.Exists(dataFile))
                {
                    message = string.Format("Neither {0} nor {1} was found", dataFile, tempFile);
                    DataMigrationLogHelper.LogMessage(message);
                }
            }
            // Check for local files that have been deleted and replace with the local default
            message = string.Format("Copying factory defaults from {0} for missing files in {1}", currentSchemaPath, migrationToSubdirectory.FullName);
            DataMigrationLogHelper.LogMessage(message);
            foreach (string defaultFile in Directory.GetFiles(currentSchemaPath))
            {
                string filename = Path.GetFileName(defaultFile);
                string dataFile = Path.Combine(migrationToSubdirectory.FullName, filename);
                // A name taken by a file or a directory is left alone, so File.Copy never meets an
                // existing target.
                if (!File.Exists(dataFile) && !Directory.Exists(dataFile))
                {
                    File.Copy(defaultFile, dataFile);
                    message = string.Format("Copied {0} to {1}", defaultFile, dataFile);
                    DataMigrationLogHelper.LogMessage(message);
                }
            }
            // Sometimes we end up with files marked as hidden. By setting this we stop parts of the system complaining about read access
            //  which can cause server initialisation failures
            message = string.Format("Ensuring files in {0} are writable", migrationToSubdirectory.FullName);
            DataMigrationLogHelper.LogMessage(message);
            foreach(FileInfo fileInfo in migrationToSubdirectory.GetFiles())
            {
                // Setting Normal clears hidden and read-only together; Normal is only valid when
                // no other attribute is set, so it replaces the whole attribute mask rather than
                // adding to it.
                fileInfo.Attributes = FileAttributes.Normal;
            }
        }
    }
}
