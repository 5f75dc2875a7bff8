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

        // Loads the add-in on this test's mailbox as Outlook (here, the example) does.
        private IOfficeEntryPoint Load()
        {
            Microsoft.Office.Interop.Outlook.ApplicationClass.MailboxFolder = this.mailbox;
            IOfficeEntryPoint addIn = new QuadeVo();
            addIn.Initialize();
            addIn.InitializeDataBindings();
            addIn.FinishInitialization();
            return addIn;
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

            this.Load().OnShutdown();

            Assert.Matches(@"(?s)\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} QuadeVo Startup called\..*\d\d:\d\d\.\d{3} QuadeVo Started\..*\d\d:\d\d\.\d{3} QuadeVo Shutdown called\.", File.ReadAllText(log).Substring(start));
        }

        [Fact]
        public void FirstCheckRemovesOnlyDueTestMessages()
        {
            this.Message("Inbox", "old.txt", "Re: " + Identifier, 20);
            string recent = this.Message("Inbox", "recent.txt", Identifier, 0);
            string plain = this.Message("Inbox", "plain.txt", "Hello", 20);
            this.Message("Sent Items", "sent.txt", Identifier, 0);
            string report = this.Message("Sent Items", "report.txt", "Report", 0);
            this.Message("Deleted Items", "deleted.txt", Identifier, 0);
            string news = this.Message("Deleted Items", "news.txt", "News", 0);

            IOfficeEntryPoint addIn = this.Load();
            Thread.Sleep(1000);
            addIn.OnShutdown();

            Assert.Equal(new[] { news, plain, recent, report }, this.Messages());
        }

        [Fact]
        public void NewMailRemovesTestMessagesBeforeTheNextCheck()
        {
            string arriving = this.Message("Elsewhere", "arriving.txt", Identifier, 20);
            IOfficeEntryPoint addIn = this.Load();
            Thread.Sleep(1000);

            File.Move(arriving, Path.Combine(this.mailbox, "Inbox", "arriving.txt"));
            Thread.Sleep(2000);
            addIn.OnShutdown();

            Assert.Empty(this.Messages());
        }
    }
}
