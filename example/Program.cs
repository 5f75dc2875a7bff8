namespace Example
{
    using System;
    using System.Threading;
    using Microsoft.VisualStudio.Tools.Office;

    // Does Outlook's part: on its main thread, which runs a message loop, loads the add-in on the mailbox folder given, and
    // unloads it when a line (or the end of input) is read.
    public static class Program
    {
        public static void Main(string[] args)
        {
            Microsoft.Office.Interop.Outlook.ApplicationClass.MailboxFolder = args[0];
            SynchronizationContext outlookThread = new System.Windows.Forms.WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(outlookThread);
            IOfficeEntryPoint addIn = new QuadeVo.QuadeVo();
            addIn.Initialize();
            addIn.InitializeDataBindings();
            addIn.FinishInitialization();
            new Thread(() =>
            {
                Console.ReadLine();
                outlookThread.Post(state => System.Windows.Forms.Application.ExitThread(), null);
            }).Start();
            System.Windows.Forms.Application.Run();
            addIn.OnShutdown();
        }
    }
}
