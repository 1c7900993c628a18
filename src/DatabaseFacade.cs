using System.Data;
using System.IO;

namespace Torrimex.Navsuite.DatabaseServer
{
    /// <summary>
    /// Provides access to the data files of the database server
    /// </summary>
    public class DatabaseFacade
    {
        /// <summary>
        /// The one instance of the facade
        /// </summary>
        public static DatabaseFacade Instance { get; } = new DatabaseFacade();

        private DatabaseFacade()
        {
        }

        /// <summary>
        /// Loads 'dataSet' from 'dataFile'; where that is missing or can't be read, loads it from 'tempFile', the partial
        /// write, and puts that in the place of 'dataFile', so that afterwards a valid 'dataFile' exists
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="dataFile"></param>
        /// <param name="tempFile"></param>
        /// <param name="schemaFile">read into 'dataSet' first, unless null</param>
        /// <exception cref="System.Exception">Neither file could be read</exception>
        public void SafeLoadDataSet(DataSet dataSet, string dataFile, string tempFile, string schemaFile)
        {
            if (schemaFile != null)
            {
                dataSet.ReadXmlSchema(schemaFile);
            }
            try
            {
                dataSet.ReadXml(dataFile);
            }
            catch
            {
                // Drop any rows read before the data file failed
                dataSet.Clear();
                dataSet.ReadXml(tempFile);
                File.Copy(tempFile, dataFile, true);
            }
        }
    }
}
