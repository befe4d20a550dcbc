using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace PluginExeNET.Tests
{
    public class ProgramTests
    {
        // Points the port stand-in at a new folder that holds one folder per installed printer.
        private static string Printers(params string[] names)
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            foreach (string name in names)
                Directory.CreateDirectory(Path.Combine(root, name));
            Environment.SetEnvironmentVariable("EDOCPORT_PRINTERS", root);
            // The returned path always lies under a PDF printer folder, even when no printer of
            // that name was created.
            return Path.Combine(root, "PDF", "Plugins", "PluginEXENET.ini");
        }

        private static void Run(params string[] args)
        {
            // Type.GetType gives null if the PluginEXENET assembly cannot be loaded, and GetMethod
            // then throws; exceptions from Main arrive wrapped in TargetInvocationException.
            Type program = Type.GetType("PluginExeNET.Program, PluginEXENET");
            program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        [Fact]
        public void InstallWritesTheIni()
        {
            string ini = Printers("PDF");
            Run("/INSTALL", "/PRINTER=PDF");
            string[] lines = File.ReadAllLines(ini);
            Assert.Equal(6, lines.Length);
            Assert.Equal("[Params]", lines[0]);
            Assert.StartsWith("Description=", lines[1]);
            Assert.Equal("Type=exe", lines[2]);
            Assert.StartsWith("Path=", lines[3]);
            Assert.Equal("Extensions=pdf", lines[4]);
            Assert.Equal("HasUI=no", lines[5]);
        }

        [Fact]
        public void RemoveDeletesTheIni()
        {
            string ini = Printers("PDF");
            // File.WriteAllText does not create missing folders, so the Plugins folder is made
            // first.
            Directory.CreateDirectory(Path.GetDirectoryName(ini));
            File.WriteAllText(ini, "[Params]");
            Run("/REMOVE", "/PRINTER=PDF");
            Assert.False(File.Exists(ini));
        }

        [Fact]
        public void MailAttachesThePrintedFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "report.pdf"), "%PDF");
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                // The file name keeps its quotes inside the argument, as a command line would pass
                // them.
                Run("/FILES=\"report.pdf\"", "/FOLDER=" + folder);
            }
            finally
            {
                // Restored in finally so that a failing Main does not leave later output captured.
                Console.SetOut(console);
            }
            Assert.Contains("To: email@domain.com", output.ToString());
            Assert.Contains("Attachment: report (" + folder + "\\report.pdf)", output.ToString());
        }

        [Fact]
        public void InstallWritesOnlyForAnInstalledPrinter()
        {
            string ini = Printers("PDF");
            // Without /PRINTER nothing may be written.
            Run("/INSTALL");
            Assert.False(Directory.Exists(Path.GetDirectoryName(ini)));

            ini = Printers("Other");
            // The Other folder exists but PDF does not, so the install folder lookup comes back
            // empty.
            Run("/INSTALL", "/PRINTER=PDF");
            Assert.False(Directory.Exists(Path.GetDirectoryName(ini)));

            ini = Printers("PDF");
            // An earlier /REMOVE in the same call must not stop the ini being written.
            Run("/REMOVE", "/INSTALL", "/PRINTER=PDF");
            Assert.True(File.Exists(ini));
        }
    }
}
