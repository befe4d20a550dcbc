// Stand-in for the PDF printer's port library: each folder under the folder that the
// environment variable EDOCPORT_PRINTERS names is one installed printer and its install folder.
using System;
using System.IO;

namespace EDocPort
{
    public class Port
    {
        public short GetPrintersCount()
        {
            string root = Environment.GetEnvironmentVariable("EDOCPORT_PRINTERS");
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root)) return 0;
            return (short)Directory.GetDirectories(root).Length;
        }

        public string GetInstallFolder(string printerName)
        {
            if (GetPrintersCount() == 0) return "";
            string folder = Path.Combine(Environment.GetEnvironmentVariable("EDOCPORT_PRINTERS"), printerName);
            return Directory.Exists(folder) ? folder : "";
        }
    }
}
