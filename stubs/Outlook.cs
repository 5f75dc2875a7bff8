// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), which needs Outlook and COM: only what QuadeVo.cs uses,
// working on a mailbox on disk. A mailbox is a folder with the subfolders Inbox, Sent Items and Deleted Items; each message is a
// text file whose first line is its subject and whose last-write time is its received time; a file ending in .report is a
// delivery report. As in Outlook, the application belongs to the thread that made it (Outlook's main thread, which runs a
// message loop): its Session refuses calls from other threads, and NewMail is raised on that thread.
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;

    public enum OlDefaultFolders
    {
        olFolderInbox,
        olFolderSentMail,
        olFolderDeletedItems
    }

    public delegate void ApplicationEvents_11_NewMailEventHandler();

    public interface Application
    {
        NameSpace Session { get; }

        event ApplicationEvents_11_NewMailEventHandler NewMail;

        NameSpace GetNamespace(string Type);
    }

    public class ApplicationClass : Application
    {
        // The mailbox folder of the running Outlook; the host sets it before it loads the add-in.
        public static string MailboxFolder;

        private readonly NameSpace session;
        private readonly Thread thread = Thread.CurrentThread;
        private readonly SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();

        public ApplicationClass()
        {
            this.session = new NameSpace(Path.GetFullPath(MailboxFolder), this);
        }

        public event ApplicationEvents_11_NewMailEventHandler NewMail;

        public NameSpace Session
        {
            get
            {
                if (Thread.CurrentThread != this.thread)
                {
                    throw new System.Runtime.InteropServices.COMException("Called from another thread", unchecked((int)0x8001010E));
                }
                return this.session;
            }
        }

        public NameSpace GetNamespace(string Type)
        {
            return this.session;
        }

        internal void RaiseNewMail()
        {
            this.context.Post(state =>
            {
                if (this.NewMail != null)
                {
                    this.NewMail();
                }
            }, null);
        }
    }

    public class NameSpace
    {
        private static readonly string[] FolderNames = { "Inbox", "Sent Items", "Deleted Items" };
        private readonly string mailbox;
        private readonly ApplicationClass application;
        private FileSystemWatcher inboxWatcher;

        internal NameSpace(string mailbox, ApplicationClass application)
        {
            this.mailbox = mailbox;
            this.application = application;
        }

        public void Logon(object Profile, object Password, object ShowDialog, object NewSession)
        {
            foreach (string name in FolderNames)
            {
                Directory.CreateDirectory(Path.Combine(this.mailbox, name));
            }
            this.inboxWatcher = new FileSystemWatcher(Path.Combine(this.mailbox, FolderNames[0]));
            this.inboxWatcher.Created += (sender, e) => this.application.RaiseNewMail();
            this.inboxWatcher.EnableRaisingEvents = true;
        }

        public void Logoff()
        {
            this.inboxWatcher.Dispose();
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return new MAPIFolder(Path.Combine(this.mailbox, FolderNames[(int)FolderType]));
        }
    }

    public class MAPIFolder
    {
        private readonly string path;

        internal MAPIFolder(string path)
        {
            this.path = path;
        }

        public System.Collections.IEnumerable Items
        {
            get
            {
                return Directory.GetFiles(this.path).OrderBy(file => file, StringComparer.Ordinal)
                    .Select(file => file.EndsWith(".report") ? (object)new ReportItem() : new MailItem(file)).ToArray();
            }
        }
    }

    // A delivery report: an item of a folder, but not a mail item.
    public class ReportItem
    {
    }

    public class MailItem
    {
        private readonly string file;

        internal MailItem(string file)
        {
            this.file = file;
        }

        public string Subject
        {
            get { return File.ReadLines(this.file).FirstOrDefault() ?? string.Empty; }
        }

        public DateTime ReceivedTime
        {
            get { return File.GetLastWriteTime(this.file); }
        }

        // Deleting from Deleted Items removes the message for good; from any other folder it moves it into Deleted Items.
        public void Delete()
        {
            string folder = Path.GetDirectoryName(this.file);
            string deletedItems = Path.Combine(Path.GetDirectoryName(folder), "Deleted Items");
            if (folder == deletedItems)
            {
                File.Delete(this.file);
                return;
            }
            string target = Path.Combine(deletedItems, Path.GetFileName(this.file));
            File.Move(this.file, File.Exists(target) ? target + "." + Guid.NewGuid().ToString("N") : target);
        }
    }
}
