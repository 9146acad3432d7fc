// A stand-in for Microsoft Excel: Excel cannot run here, so this class keeps the workbooks that
// were opened and says on standard output which macro it was asked to run.
using System;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public bool Visible { get; set; }

        public bool UserControl { get; set; }

        public Workbooks Workbooks { get; private set; }

        /// <summary>
        /// Runs "Workbook!Module.Macro"; the workbook must have been opened before. Arguments
        /// left as Type.Missing are not passed on.
        /// </summary>
        public object Run(object Macro, params object[] args)
        {
            string macro = (string)Macro;
            int bang = macro.IndexOf('!');
            if (bang < 0 || !Workbooks.IsOpen(macro.Substring(0, bang)))
                throw new InvalidOperationException("Cannot run the macro '" + macro + "'. The macro may not be available in this workbook.");

            string[] passed = args.Where(arg => !(arg is Missing)).Select(arg => Convert.ToString(arg)).ToArray();
            Console.WriteLine("Excel ran " + macro + "(" + string.Join(", ", passed) + ")");
            return null;
        }
    }
}
