namespace QuadeVo.Tests
{
    using System;
    using System.IO;
    using System.Threading;
    using Microsoft.VisualStudio.Tools.Office;
    using Xunit;

    public class QuadeVoTests
    {
        private const string Identifier = "{F14E0C09-EA0A-4ae1-BA4D-85F87BF9958F}";
        private readonly string mailbox = Path.Combine(Path.GetTempPath(), "QuadeVoTests", Guid.NewGuid().ToString("N"));

        // Outlook's main thread, which runs a message loop; the add-in is loaded and unloaded on it.
        private static readonly SynchronizationContext OutlookThread = StartOutlookThread();

        private static SynchronizationContext StartOutlookThread()
        {
            SynchronizationContext context = null;
            ManualResetEvent started = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                context = new System.Windows.Forms.WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);
                started.Set();
                System.Windows.Forms.Application.Run();
            });
            thread.IsBackground = true;
            thread.Start();
            started.WaitOne();
            return context;
        }

        // Loads the add-in on this test's mailbox as Outlook (here, the example) does; the call returned unloads it.
        private Action Load()
        {
            IOfficeEntryPoint addIn = null;
            OutlookThread.Send(state =>
            {
                Microsoft.Office.Interop.Outlook.ApplicationClass.MailboxFolder = this.mailbox;
                addIn = new QuadeVo();
                addIn.Initialize();
                addIn.InitializeDataBindings();
                addIn.FinishInitialization();
            }, null);
            return () => OutlookThread.Send(state => addIn.OnShutdown(), null);
        }

        private string Message(string folder, string name, string subject, int minutesAgo)
        {
            string path = Path.Combine(this.mailbox, folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, subject + Environment.NewLine + "Body");
            File.SetLastWriteTime(path, DateTime.Now.AddMinutes(-minutesAgo));
            return path;
        }

        private string[] Messages()
        {
            string[] files = Directory.GetFiles(this.mailbox, "*", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        [Fact]
        public void LoadingAndUnloadingIsLogged()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TorteBex.log");
            int start = File.Exists(log) ? File.ReadAllText(log).Length : 0;

            this.Load()();

            Assert.Matches(@"(?s)\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} QuadeVo Startup called\..*\d\d:\d\d\.\d{3} QuadeVo Started\..*\d\d:\d\d\.\d{3} QuadeVo Shutdown called\.", File.ReadAllText(log).Substring(start));
        }

        [Fact]
        public void FirstCheckRemovesOnlyDueTestMessages()
        {
            this.Message("Inbox", "old.txt", "Re: " + Identifier, 20);
            string recent = this.Message("Inbox", "recent.txt", Identifier, 0);
            string plain = this.Message("Inbox", "plain.txt", "Hello", 20);
            string inboxReport = this.Message("Inbox", "bounce.report", "Undeliverable: " + Identifier, 20);
            string sentReport = this.Message("Sent Items", "bounce.report", "Undeliverable: " + Identifier, 20);
            string deletedReport = this.Message("Deleted Items", "bounce.report", "Undeliverable: " + Identifier, 20);
            this.Message("Sent Items", "sent.txt", Identifier, 0);
            string report = this.Message("Sent Items", "report.txt", "Report", 0);
            this.Message("Deleted Items", "deleted.txt", Identifier, 0);
            string news = this.Message("Deleted Items", "news.txt", "News", 0);

            Action unload = this.Load();
            Thread.Sleep(1000);
            unload();

            Assert.Equal(new[] { deletedReport, news, inboxReport, plain, recent, sentReport, report }, this.Messages());
        }

        [Fact]
        public void NewMailRemovesTestMessagesBeforeTheNextCheck()
        {
            string arriving = this.Message("Elsewhere", "arriving.txt", Identifier, 20);
            Action unload = this.Load();
            Thread.Sleep(1000);

            File.Move(arriving, Path.Combine(this.mailbox, "Inbox", "arriving.txt"));
            Thread.Sleep(2000);
            unload();

            Assert.Empty(this.Messages());
        }
    }
}
