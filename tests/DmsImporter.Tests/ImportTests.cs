/*
 * Runs the built DmsImporter.exe under mono on a four-line data file in a fresh temporary folder,
 * then checks its standard output and the debug file it leaves in that folder. The fourth line
 * sets the expected separator code: "12.5\t3.1" expects 1 and "12,5\t3,1" expects 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DmsImporter.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Starts DmsImporter.exe with mono on a data file, as the README does, and checks what
        /// the Excel stand-in was asked and what the debug file holds.
        /// </summary>
        [Theory]
        [InlineData("12.5\t3.1", 1)]
        [InlineData("12,5\t3,1", 0)]
        public void DataFileArgumentRunsImportMacroWithSeparatorCode(string fourth_line, int dec_sep)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string dms_filepath = Path.Combine(folder, "data.txt");
            File.WriteAllText(dms_filepath, "Header 1\nHeader 2\nHeader 3\n" + fourth_line + "\n");

            string exe_filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DmsImporter.exe");
            string repo_root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary folder to the first one holding "stubs", because the
            // registry path and the expected .xla path are relative to it.
            while (!Directory.Exists(Path.Combine(repo_root, "stubs")))
                repo_root = Path.GetDirectoryName(repo_root);

            // Both paths are quoted so spaces in the build or temporary path stay one argument
            // each.
            ProcessStartInfo start_info = new ProcessStartInfo("mono", "\"" + exe_filepath + "\" \"" + dms_filepath + "\"");
            start_info.WorkingDirectory = repo_root;
            start_info.UseShellExecute = false;
            start_info.RedirectStandardOutput = true;
            start_info.EnvironmentVariables["MONO_REGISTRY_PATH"] = "stubs/registry";
            // TMPDIR points at the test folder, which is where the debug file is read from below.
            start_info.EnvironmentVariables["TMPDIR"] = folder;

            string output;
            using (Process process = Process.Start(start_info))
            {
                // A message box would keep the program open, so it is killed past a time limit.
                if (!process.WaitForExit(60000))
                {
                    process.Kill();
                    throw new TimeoutException("DmsImporter did not end: a message box is open.");
                }
                output = process.StandardOutput.ReadToEnd();
            }

            // The output must be exactly these two lines in this order: the add-in opened, then
            // the macro called with the data path and separator code.
            Assert.Equal(
                "Excel opened stubs/DmsUtilities/DmsUtilities.xla\n" +
                "Excel ran DmsUtilities.xla!Import.OpenFromExplorer(" + dms_filepath + ", " + dec_sep + ")\n",
                output);

            string debug_text = File.ReadAllText(Path.Combine(folder, "DmsImporterDebug.txt"));
            Assert.Contains("Started new DmsImporter task", debug_text);
            Assert.Contains(dms_filepath, debug_text);
            Assert.Contains("Decimal separator code: " + dec_sep, debug_text);
        }
    }
}
