// A stand-in for Microsoft Excel: opening a workbook only checks that its file exists and
// remembers its file name, so that a macro of it can be run.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly HashSet<string> openNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Opens the workbook at Filename; the other options of Excel are accepted and ignored.
        /// </summary>
        public void Open(string Filename, params object[] options)
        {
            if (!File.Exists(Filename))
                throw new FileNotFoundException("'" + Filename + "' could not be found.", Filename);

            openNames.Add(Path.GetFileName(Filename));
            Console.WriteLine("Excel opened " + Filename);
        }

        internal bool IsOpen(string name)
        {
            return openNames.Contains(name);
        }
    }
}
