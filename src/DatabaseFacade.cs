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
        /// Loads 'dataSet' from 'dataFile'; where that is missing or can't be read and 'tempFile', the partial write,
        /// exists, loads it from 'tempFile' and puts that in the place of 'dataFile', so that afterwards a valid 'dataFile' exists
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="dataFile"></param>
        /// <param name="tempFile"></param>
        /// <param name="schemaFile">read into 'dataSet' first, unless null</param>
        /// <exception cref="System.Exception">'dataFile' could not be read, and 'tempFile' is missing (the error is
        /// that of 'dataFile') or could not be read either</exception>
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
            catch when (File.Exists(tempFile))
            {
                // Drop any rows read before the data file failed
                dataSet.Clear();
                dataSet.ReadXml(tempFile);
                File.Copy(tempFile, dataFile, true);
            }
        }
    }
}
