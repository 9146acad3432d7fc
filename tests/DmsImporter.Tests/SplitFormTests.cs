/*
 * Checks that SplitForm.SplitFile repeats the three header lines in every part and spreads the
 * data lines over numbered files.
 */
using System.IO;
using Xunit;

namespace DmsImporter.Tests
{
    public class SplitFormTests
    {
        [Fact]
        public void SplitFileWritesHeaderAndAtMostTheChosenDataLinesInEachPart()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string dms_filepath = Path.Combine(folder, "data.txt");
            File.WriteAllLines(dms_filepath, new[] { "H1", "H2", "H3", "1.0\t1", "2.0\t2", "3.0\t3", "4.0\t4", "5.0\t5" });

            // Five data lines at 2 per part split 2, 2, 1, so three parts are expected and
            // returned.
            Assert.Equal(3, SplitForm.SplitFile(dms_filepath, 2));

            Assert.Equal(new[] { "H1", "H2", "H3", "1.0\t1", "2.0\t2" }, File.ReadAllLines(Path.Combine(folder, "data_1.txt")));
            Assert.Equal(new[] { "H1", "H2", "H3", "3.0\t3", "4.0\t4" }, File.ReadAllLines(Path.Combine(folder, "data_2.txt")));
            Assert.Equal(new[] { "H1", "H2", "H3", "5.0\t5" }, File.ReadAllLines(Path.Combine(folder, "data_3.txt")));
            // No extra, empty part is written after the last data line.
            Assert.False(File.Exists(Path.Combine(folder, "data_4.txt")));
        }
    }
}
