/*
 * Tests GenericMigrator.Migrate against a fresh temporary tree for each test: the constructor
 * creates a root holding from and to folders, and Dispose deletes it. The tests check the results
 * in the target folder: existing files kept, missing ones copied, the Units default filled in,
 * read-only flags cleared, and Units.xml rebuilt from _Units.xml.
 */
using System;
using System.IO;
using Torrimex.Navsuite.DataCommon;
using Xunit;

namespace Torrimex.Navsuite.GenericDataMigration.Tests
{
    /// <summary>
    /// Tests of GenericMigrator.Migrate on folders made for each test
    /// </summary>
    public class GenericMigratorTests : IDisposable
    {
        private readonly DirectoryInfo from;
        private readonly DirectoryInfo to;

        public GenericMigratorTests()
        {
            // xUnit makes a new class instance per test, so tests never share folders.
            var root = Directory.CreateTempSubdirectory();
            from = root.CreateSubdirectory("from");
            to = root.CreateSubdirectory("to");
        }

        public void Dispose()
        {
            // Deleting the parent removes the root with both subfolders.
            to.Parent.Delete(true);
        }

        private string To(string name)
        {
            return Path.Combine(to.FullName, name);
        }

        [Fact]
        public void CopiesMissingFilesFillsDefaultsAndMakesFilesWritable()
        {
            File.WriteAllText(Path.Combine(from.FullName, "a.txt"), "new");
            File.WriteAllText(Path.Combine(from.FullName, "b.txt"), "from");
            File.WriteAllText(To("b.txt"), "to");
            // The read-only flag lets the final assertion check that migration clears it.
            File.SetAttributes(To("b.txt"), FileAttributes.ReadOnly);

            GenericMigrator.Migrate(from, to, DataType.Units);

            Assert.Equal("new", File.ReadAllText(To("a.txt")));
            // b.txt exists in both folders, so the target's own content must survive.
            Assert.Equal("to", File.ReadAllText(To("b.txt")));
            var defaultUnits = Path.Combine(DataDirectoryHelper.CurrentSchemaDefaultsPath(DataType.Units), "Units.xml");
            Assert.Equal(File.ReadAllText(defaultUnits), File.ReadAllText(To("Units.xml")));
            Assert.All(to.GetFiles(), file => Assert.False(file.Attributes.HasFlag(FileAttributes.ReadOnly), file.Name));
        }

        [Fact]
        public void RecoversUnitsFromPartialWrite()
        {
            const string partial = "<Units><Unit><Name>foot</Name><Symbol>ft</Symbol></Unit></Units>";
            // Only the partial write exists, with no Units.xml, and the test expects Units.xml to
            // match it exactly.
            File.WriteAllText(To("_Units.xml"), partial);

            GenericMigrator.Migrate(from, to, DataType.Units);

            Assert.Equal(partial, File.ReadAllText(To("Units.xml")));
        }
    }
}
