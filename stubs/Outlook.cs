// Stand-in for the mail client: a new mail keeps its attachments, and Display prints the
// mail on standard output in place of its window.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem
    }

    public enum OlAttachmentType
    {
        olByValue
    }

    public enum OlBodyFormat
    {
        olFormatPlain
    }

    public class ApplicationClass
    {
        public NameSpace Session = new NameSpace();

        /// <summary>
        /// Ignores itemType and always returns a MailItem, unlike Outlook, which creates an item of
        /// the requested type.
        /// </summary>
        public object CreateItem(OlItemType itemType)
        {
            return new MailItem();
        }
    }

    public class NameSpace
    {
        /// <summary>
        /// Empty here, whereas Outlook logs on to a mail profile.
        /// </summary>
        public void Logon(object profile, object password, object showDialog, object newSession) {}

        public void Logoff() {}
    }

    public class MailItem
    {
        public Attachments Attachments = new Attachments();
        public string To, Subject, Body;
        public OlBodyFormat BodyFormat;

        public void Display(object modal)
        {
            Console.WriteLine("To: " + To);
            Console.WriteLine("Subject: " + Subject);
            foreach (string attachment in Attachments.Names)
                Console.WriteLine("Attachment: " + attachment);
            Console.WriteLine(Body);
        }
    }

    public class Attachments
    {
        internal List<string> Names = new List<string>();

        public void Add(object source, object type, object position, object displayName)
        {
            if (!File.Exists((string)source))
                throw new FileNotFoundException("Cannot find the file " + source, (string)source);
            Names.Add(displayName + " (" + source + ")");
        }
    }
}
