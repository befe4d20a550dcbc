/*
 * Reads command-line switches and runs in one of three modes. /INSTALL writes a plugin .ini that
 * points to this executable into the Plugins folder under the named printer's install folder, and
 * /REMOVE deletes that .ini. With neither switch, the file named by /FOLDER and /FILES is attached
 * to a new Outlook mail item, which is shown to the user. Install and remove both need /PRINTER
 * and locate the .ini through GetIniPath, which asks a Port for the printer's install folder.
 */
using EDocPort;
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PluginExeNET
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string pdfPath = "", pdfFile = "", printerName = "";
            bool install = false, remove = false;
            // Switches match only as case-sensitive prefixes, unknown arguments are ignored, a
            // repeated switch overwrites the earlier value, and surrounding quotes are trimmed
            // from values.
            foreach (string item in args)
            {
                if (item.IndexOf("/FILES=") == 0)
                    pdfFile = item.Substring("/FILES=".Length).Trim('"');
                else if (item.IndexOf("/FOLDER=") == 0)
                    pdfPath = item.Substring("/FOLDER=".Length).Trim('"');
                else if (item.IndexOf("/INSTALL") == 0)
                    install = true;
                else if (item.IndexOf("/REMOVE") == 0)
                    remove = true;
                else if (item.IndexOf("/PRINTER=") == 0)
                    printerName = item.Substring("/PRINTER=".Length).Trim('"');
            }

            // If both /INSTALL and /REMOVE are given, only the install branch runs.
            if (install)
            {
                // Without /PRINTER the program exits silently and shows no message.
                if (printerName == "") return;
                Port ePort = new Port();
                if (ePort.GetPrintersCount() == 0)
                {
                    MessageBox.Show("Cannot detect <eDocPrintPro> printers. The installation is canceled.");
                    return;
                }
                string iniPath = GetIniPath(ePort, printerName); // Get plugin **.ini** full path
                // An empty path means the Port returned no install folder for this printer, so the
                // install stops quietly.
                if (iniPath == "") return;
                List<string> list = new List<string>();
                // The keys record the plugin type as exe, this program's own path, the pdf
                // extension and the absence of a UI.
                list.Add("[Params]");
                list.Add("Description=eDocPrintPro Plugin SDK Sample Plugin EXE .NET");
                list.Add("Type=exe");
                list.Add("Path=" + Application.ExecutablePath);
                list.Add("Extensions=pdf");
                list.Add("HasUI=no");
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(iniPath));
                    File.WriteAllLines(iniPath, list.ToArray()); // Create **Plugins** folder and **.ini** on disk
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else if (remove)
            {
                if (printerName == "") return;
                // Every failure here is swallowed, including an empty path from GetIniPath or a
                // missing file.
                try
                {
                    Port ePort = new Port();
                    if (ePort.GetPrintersCount() != 0)
                    {
                        File.Delete(GetIniPath(ePort, printerName)); // Delete **.ini** from disk
                    }
                }
                catch {}
            }
            else
            {
                try
                {

                    Microsoft.Office.Interop.Outlook.ApplicationClass outlook = new Microsoft.Office.Interop.Outlook.ApplicationClass();
                    outlook.Session.Logon(null, null, true, true);
                    Microsoft.Office.Interop.Outlook.MailItem mailItem = (Microsoft.Office.Interop.Outlook.MailItem)outlook.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
                    // For example, /FOLDER="C:\out" and /FILES="doc.pdf" give C:\out\doc.pdf.
                    string attachmentPath = pdfPath + "\\" + pdfFile;
                    // The attachment is added by value at position 1, and its display name is the
                    // file name without its extension ("doc" in the example above).
                    mailItem.Attachments.Add(attachmentPath, Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue, 1, Path.GetFileNameWithoutExtension(pdfFile));
                    mailItem.To = "email@domain.com";
                    mailItem.Subject = "eDocPrintPro Plugin SDK sample e-mail";
                    mailItem.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatPlain;
                    mailItem.Body = "Send using eDocPrintPro Plugin SDK Sample";
                    // Display(true) is modal, so Logoff runs only after the user closes the mail
                    // window.
                    mailItem.Display(true);
                    outlook.Session.Logoff();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private static string GetIniPath(Port ePort, string prnName)
        {
            string installFolder = ePort.GetInstallFolder(prnName);
            if (installFolder == "") return "";
            // For example, "C:\Prn\" becomes "C:\Prn\Plugins\PluginEXENET.ini". Trimming the
            // trailing backslash keeps the separator from doubling.
            return installFolder.TrimEnd('\\') + "\\Plugins\\PluginEXENET.ini";
        }
    }
}
