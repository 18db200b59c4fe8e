/*
 * Finds the add-in's install folder and its per-user local data folder, and lets the user pick an
 * Excel workbook through a standard open-file dialog.
 */
using System;
using System.IO;

namespace RalteTra.Helpers
{
    class FilesystemHelpers
    {
        #region Version Control
        /// <summary>
        /// Returns absolute path to the directory containing the main function dll
        /// </summary>
        /// <returns>string</returns>
        public static string GetInstallDirectoryPath()
        {
            // CodeBase is a URI string, so it is parsed as a Uri and its LocalPath gives a file
            // system path before the directory part is taken.
            System.Uri uri = new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(uri.LocalPath);
        }
        /// <summary>
        /// Returns absolute path to the local AppData folder for RalteTra
        /// </summary>
        /// <returns></returns>
        public static string GetLocalAppDataFolderForAddin()
        {
            // The folder is not created here; callers get the path whether or not it exists.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RalteTra");
        }

        #endregion

        public static string GetFileName(string defaultDirectory)
        {
            System.Windows.Forms.FileDialog fd = new System.Windows.Forms.OpenFileDialog();
            // A missing default directory is skipped, so the dialog opens at its own starting
            // folder.
            if (System.IO.Directory.Exists(defaultDirectory))
                fd.InitialDirectory = defaultDirectory;
            fd.DefaultExt = ".xlsx";
            fd.Filter = "Excel file|*.xlsx;*.xlsb;*.xlsa;*.xls";
            fd.AutoUpgradeEnabled = false;
            var result = fd.ShowDialog();
            // Cancelling or an empty file name gives null, so callers must check for null before
            // using the result.
            if (fd.FileName == string.Empty || result != System.Windows.Forms.DialogResult.OK)
            {
                return null;
            }
            return fd.FileName;
        }
    }
}
