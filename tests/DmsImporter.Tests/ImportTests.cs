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
            string folder = CreateDataFile(fourth_line);
            string repo_root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(repo_root, "stubs")))
                repo_root = Path.GetDirectoryName(repo_root);

            Assert.Equal(
                "Excel opened stubs/DmsUtilities/DmsUtilities.xla\n" +
                "Excel ran DmsUtilities.xla!Import.OpenFromExplorer(" + Path.Combine(folder, "data.txt") + ", " + dec_sep + ")\n",
                RunDmsImporter(folder, repo_root, "stubs/registry"));

            string debug_text = File.ReadAllText(Path.Combine(folder, "DmsImporterDebug.txt"));
            Assert.Contains("Started new DmsImporter task", debug_text);
            Assert.Contains(Path.Combine(folder, "data.txt"), debug_text);
            Assert.Contains("Decimal separator code: " + dec_sep, debug_text);
        }

        /// <summary>
        /// With the Belbevio key but no DMSUtilities key, or with no InstallDir value, the add-in
        /// is opened from the default install folder. Under Mono that Windows path is a single
        /// file name in the working directory.
        /// </summary>
        [Theory]
        [InlineData("belbevio")]
        [InlineData("belbevio/dmsutilities")]
        public void MissingRegistryEntryOpensAddinFromDefaultInstallPath(string registry_key)
        {
            string folder = CreateDataFile("12.5\t3.1");
            Directory.CreateDirectory(Path.Combine(folder, "registry/LocalMachine/software", registry_key));
            File.WriteAllText(Path.Combine(folder, @"C:\Belbevio\DmsUtilities\DmsUtilities.xla"), "");

            Assert.Equal(
                @"Excel opened C:\Belbevio\DmsUtilities\DmsUtilities.xla" + "\n" +
                "Excel ran DmsUtilities.xla!Import.OpenFromExplorer(" + Path.Combine(folder, "data.txt") + ", 1)\n",
                RunDmsImporter(folder, folder, Path.Combine(folder, "registry")));
        }

        private static string CreateDataFile(string fourth_line)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "data.txt"), "Header 1\nHeader 2\nHeader 3\n" + fourth_line + "\n");
            return folder;
        }

        /// <summary>
        /// Runs DmsImporter.exe on the data file of folder, which is also its temporary folder,
        /// and returns what it printed.
        /// </summary>
        private static string RunDmsImporter(string folder, string working_directory, string registry_path)
        {
            string exe_filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DmsImporter.exe");
            ProcessStartInfo start_info = new ProcessStartInfo("mono", "\"" + exe_filepath + "\" \"" + Path.Combine(folder, "data.txt") + "\"");
            start_info.WorkingDirectory = working_directory;
            start_info.UseShellExecute = false;
            start_info.RedirectStandardOutput = true;
            start_info.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry_path;
            start_info.EnvironmentVariables["TMPDIR"] = folder;

            using (Process process = Process.Start(start_info))
            {
                // A message box would keep the program open, so it is killed past a time limit.
                if (!process.WaitForExit(60000))
                {
                    process.Kill();
                    throw new TimeoutException("DmsImporter did not end: a message box is open.");
                }
                return process.StandardOutput.ReadToEnd();
            }
        }
    }
}
