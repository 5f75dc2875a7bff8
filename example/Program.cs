namespace Example
{
    using System;
    using Microsoft.VisualStudio.Tools.Office;

    // Does Outlook's part: loads the add-in on the mailbox folder given, and unloads it when a line (or the end of input) is read.
    public static class Program
    {
        public static void Main(string[] args)
        {
            Microsoft.Office.Interop.Outlook.ApplicationClass.MailboxFolder = args[0];
            IOfficeEntryPoint addIn = new QuadeVo.QuadeVo();
            addIn.Initialize();
            addIn.InitializeDataBindings();
            addIn.FinishInitialization();
            Console.ReadLine();
            addIn.OnShutdown();
        }
    }
}
