/*
 * Starts either an interactive window or, when a file path is passed on the command line, an
 * import that drives Excel through COM automation. Main logs every start and its arguments through
 * PrintToDebugFile, which the importer also uses. For the import, AutomateExcel.RunImportMacro
 * first reads the data file to choose a decimal separator code, then looks up the add-in folder in
 * the local machine registry, starts a visible Excel, opens the add-in workbook and runs its
 * import macro with the file path and that code. Each stage reports a failure in a message box. A
 * registry failure lets the import continue with the default folder, while a failure in any later
 * stage ends the import.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Text;
using System.IO;

namespace DmsImporter
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both calls must come before the first window is created, the splitting form or any
            // message box; SetCompatibleTextRenderingDefault throws InvalidOperationException once
            // a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Exceptions from logging, from the form or from the import all end here, and only
            // their message text is shown to the user.
            try
            {
                PrintToDebugFile("=========================================");
                PrintToDebugFile("Started new DmsImporter task");

                // With no arguments the form runs until it is closed; the import branch below
                // needs at least one argument, so it never runs after the form in the same launch.
                if (args.Length == 0)
                {
                    PrintToDebugFile("No command line argument detected");

                    // Run program as usual
                    Application.Run(new SplitForm());
                }
                                
                // Every argument is logged, but only args[0] is passed on; any further arguments
                // are ignored.
                if (args.Length > 0)
                {
                    PrintToDebugFile(args.Length.ToString() + " command line arguments detected:");
                    foreach (string arg in args)
                    {
                        PrintToDebugFile("\t" + arg);
                    }

                    // Create an instance of AutomateExcel
                    AutomateExcel automate_excel = new AutomateExcel();
                    PrintToDebugFile("AutomateExcel object created");

                    // First argument of the command line is always the file path
                    automate_excel.RunImportMacro(args[0]);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Each call opens the file, appends one line and closes it again. The file is created on
        /// the first call and never truncated, so it grows across runs. For example,
        /// PrintToDebugFile("x") adds "x" and a newline to DmsImporterDebug.txt in the temp folder.
        /// A write failure throws to the caller.
        /// </summary>
        public static void PrintToDebugFile(string debug_text)
        {
            // Append the text to the debug file in the user's temporary folder
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "DmsImporterDebug.txt"), debug_text + Environment.NewLine);
        }
    }

    /// <summary>
    /// Holds no fields; all state for one import lives in the locals of RunImportMacro.
    /// </summary>
    class AutomateExcel
    {
        public void RunImportMacro(string dms_filepath)
        {
            Program.PrintToDebugFile("DMS filepath: " + dms_filepath);

            // The separator code is read from the data file before the culture switch and is later
            // passed to the macro unchanged.
            int dec_sep = getDecimalSeparatorCode(dms_filepath);
            Program.PrintToDebugFile("Decimal separator code: " + dec_sep.ToString());

            // Change the thread locale temporarily to English US while Excel runs the macro
            System.Globalization.CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The user's culture is saved first so it can be put back once the macro has been
            // started.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            
            // Declare and initialize an Excel COM object.
            Microsoft.Office.Interop.Excel.Application excelObject = null;

            // Get the DmsUtilties install path from registry
            string dmsUtilityInstallPath_ = @"C:\Belbevio\DmsUtilities\";
            // Walks Software, then the vendor key, then DMSUtilities under the local machine hive,
            // checking each level for null so that any missing key keeps the default folder. The
            // InstallDir value is concatenated directly with the add-in file name, so it must end
            // with a backslash. A value that is not a string makes the cast throw, which is
            // reported below.
            try
            {
                RegistryKey rkapp_localsoftware = null;
                RegistryKey rkapp_belbevio = null;
                RegistryKey rkapp_dmsutilities = null;
                rkapp_localsoftware = Registry.LocalMachine.OpenSubKey("Software");
                if (rkapp_localsoftware != null)
                {
                    rkapp_belbevio = rkapp_localsoftware.OpenSubKey("Belbevio");
                }
                if (rkapp_belbevio != null)
                {
                    rkapp_dmsutilities = rkapp_belbevio.OpenSubKey("DMSUtilities");
                    if (rkapp_dmsutilities != null)
                        dmsUtilityInstallPath_ = (string)rkapp_dmsutilities.GetValue("InstallDir", dmsUtilityInstallPath_);
                }

                // Clean up
                if (rkapp_dmsutilities != null)
                    rkapp_dmsutilities.Close();
                if (rkapp_belbevio != null)
                    rkapp_belbevio.Close();
                if (rkapp_localsoftware != null)
                    rkapp_localsoftware.Close();
            }
            catch (Exception ex)
            {
                // The import still goes on after this message, using whatever folder was set
                // before the error.
                StringBuilder message = new StringBuilder();
                message.Append("Registry error: ");
                message.AppendLine(ex.Message);
                message.Append("DmsUtilities installation path: ");
                message.AppendLine(dmsUtilityInstallPath_);
                message.Append("Dms file path: ");
                message.AppendLine(dms_filepath);
                System.Windows.Forms.MessageBox.Show(
                    message.ToString(),
                    "DMS Importer",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Stop);
            }

            // Run Excel, DMS Utilities addin and macro 
            try
            {
                // Creating the Application object starts a new Excel instance through COM; if
                // Excel cannot be started, the exception and any inner exception are shown.
                excelObject = new Microsoft.Office.Interop.Excel.Application();

                // Show Excel
                excelObject.Visible = true;
            }
            catch (Exception exception)
            {
                StringBuilder message = new StringBuilder();
                message.Append("Automation start error: ");
                message.AppendLine(exception.Message);
                if (exception.InnerException != null)
                    message.AppendLine(exception.InnerException.Message);
                message.Append("DmsUtilities installation path: ");
                message.AppendLine(dmsUtilityInstallPath_);
                message.Append("Dms file path: ");
                message.AppendLine(dms_filepath);
                System.Windows.Forms.MessageBox.Show(
                    message.ToString(),
                    "DMS Importer",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Stop);
                // Without an Excel instance none of the later steps can run, so the import stops
                // here.
                return;
            }

            try
            {
                // Opens the add-in workbook from the chosen folder; every optional Open parameter
                // is passed as Type.Missing so Excel keeps its defaults.
                excelObject.Workbooks.Open(
                    dmsUtilityInstallPath_ + "DmsUtilities.xla",
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing);
            }
            catch (Exception exception)
            {
                System.Text.StringBuilder message = new System.Text.StringBuilder();
                message.Append("Open addin error: ");
                message.AppendLine(exception.Message);
                message.Append("DmsUtilities installation path: ");
                message.AppendLine(dmsUtilityInstallPath_);
                message.Append("Dms file path: ");
                message.AppendLine(dms_filepath);
                System.Windows.Forms.MessageBox.Show(
                    message.ToString(),
                    "DMS Importer",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Stop);
                return;
            }

            try
            {
                // Runs the macro by its workbook-qualified name, passing the data file path and
                // the separator code as its first two arguments; all other optional arguments are
                // left as Type.Missing.
                excelObject.Run("DmsUtilities.xla!Import.OpenFromExplorer", 
                    dms_filepath,
                    dec_sep, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing, 
                    Type.Missing);

                excelObject.Visible = true;
                // With UserControl set to true, Excel stays open for the user instead of closing
                // when this program releases its reference.
                excelObject.UserControl = true;
            }
            catch (Exception exception)
            {
                System.Text.StringBuilder message = new System.Text.StringBuilder();
                message.Append("Run macro error: ");
                message.AppendLine(exception.Message);
                message.Append("DmsUtilities installation path: ");
                message.AppendLine(dmsUtilityInstallPath_);
                message.Append("Dms file path: ");
                message.AppendLine(dms_filepath);
                System.Windows.Forms.MessageBox.Show(
                    message.ToString(), 
                    "DMS Importer",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Stop);
                return;
            }

            // Change thread locale back to user locale
            System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
        }

        /// <summary>
        /// Returns 1 when the first tab-separated field on the fourth line contains a dot and 0
        /// when it does not. For example, a fourth line of "1.5\t2.0" gives 1 and "1,5\t2,0" gives
        /// 0. If the file cannot be opened or has fewer than four lines, ReadLine returns null,
        /// Split throws, a message box is shown, words stays null and the method falls through to
        /// return 1.
        /// </summary>
        private int getDecimalSeparatorCode(string filepath)
        {
            //
            // Read the fourth line of the data file and
            // verify if its first field contains a ".".

            StreamReader sRead = null;
            string fourthLine = null;
            string[] words = null;

            try
            {
                sRead = new StreamReader(filepath);
                
                // Skip the first 3 lines.
                sRead.ReadLine();
                sRead.ReadLine();
                sRead.ReadLine();

                // Read the 4th line.
                fourthLine = sRead.ReadLine();
                
                //  Split results using tab delimiter
                words = fourthLine.Split('\t');

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex.Message,
                    "DMS Splitter 1",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Stop);
            }
            finally
            {
                // The reader is closed in the finally block, whether or not reading succeeded.
                if (sRead != null)
                    sRead.Close();
            }

            // Recover the string and search for a character "."
            try
            {
                // Split always returns at least one element, so the length check only matters in
                // the case where words is still null.
                if ((words != null) && (words.Length > 0))
                {
                    if (words[0].Contains(".") == true)
                        return 1;
                    else
                        return 0;
                }
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(
                    exception.Message,
                    "DMS Splitter 2",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Stop);
            }

            // Reached only when the fourth line could not be read, so the default result is 1, the
            // dot case.
            return 1;
        }
    }
}
