using System;
using System.IO;
using System.Windows.Forms;

namespace DmsImporter
{
    public partial class SplitForm : Form
    {
        public SplitForm()
        {
            InitializeComponent();

            // Show the version number in the title
            this.Text = "DMS Splitter " + Properties.Resources.VersionNumber;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    textBoxFilePath.Text = openFileDialog.FileName;
            }
        }

        private void buttonSplit_Click(object sender, EventArgs e)
        {
            if (textBoxFilePath.Text.Length == 0)
            {
                MessageBox.Show(
                    "Please select a DMS data file to split.",
                    "DMS Splitter",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
                return;
            }

            try
            {
                int file_count = SplitFile(textBoxFilePath.Text, (int)numericUpDownLines.Value);
                MessageBox.Show(
                    file_count.ToString() + " files were written.",
                    "DMS Splitter",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception exception)
            {
                MessageBox.Show(
                    exception.Message,
                    "DMS Splitter",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Writes the data lines of the DMS data file into parts next to it, named
        /// "name_1.ext", "name_2.ext", ..., each with the three header lines of the file and then
        /// at most lines_per_file data lines. Returns the number of parts.
        /// </summary>
        public static int SplitFile(string filepath, int lines_per_file)
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(filepath));
            string name = Path.GetFileNameWithoutExtension(filepath);
            string extension = Path.GetExtension(filepath);
            int file_count = 0;

            using (StreamReader sRead = new StreamReader(filepath))
            {
                // The first 3 lines are the header of every part.
                string[] header = { sRead.ReadLine(), sRead.ReadLine(), sRead.ReadLine() };

                // Each part starts with the next data line, until the file ends.
                string line = sRead.ReadLine();
                while (line != null)
                {
                    file_count++;
                    string part_filepath = Path.Combine(directory, name + "_" + file_count.ToString() + extension);
                    using (StreamWriter sWrite = new StreamWriter(part_filepath))
                    {
                        foreach (string header_line in header)
                            sWrite.WriteLine(header_line);

                        for (int line_count = 0; line_count < lines_per_file && line != null; line_count++)
                        {
                            sWrite.WriteLine(line);
                            line = sRead.ReadLine();
                        }
                    }
                }
            }

            Program.PrintToDebugFile("Split " + filepath + " into " + file_count.ToString() + " files");
            return file_count;
        }
    }
}
