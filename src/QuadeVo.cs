namespace QuadeVo
{
    using System;
    using System.Windows.Forms;
    using System.Configuration;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Interop.Outlook;

    using System.Diagnostics;
    using System.Linq;
    using System.Threading;

    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0), System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed class QuadeVo : Microsoft.Office.Tools.Outlook.OutlookAddIn, Microsoft.VisualStudio.Tools.Office.IOfficeEntryPoint, Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint
    {
        private const string UniqueTorteBexTestMessageIdentifier = "{F14E0C09-EA0A-4ae1-BA4D-85F87BF9958F}";
        private const string SubjectFilter = "TorteBex Test Message";

        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        internal Microsoft.Office.Interop.Outlook.Application Application;

        private System.Threading.Timer PeriodicCheck;
        private int CheckInterval;

        public TorteBex.Logging.Logger log;
        private Microsoft.Office.Interop.Outlook.NameSpace ns;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        private object missing = System.Type.Missing;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public QuadeVo()
            :
                base("AddIn", "QuadeVo")
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = base.GetHostItem<Microsoft.Office.Interop.Outlook.Application>(typeof(Microsoft.Office.Interop.Outlook.Application), "Application");
            Globals.QuadeVo = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0"), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitializeCachedData()
        {
			if ((this.DataHost == null))
			{
				return;
			}
            if (this.DataHost.IsCacheInitialized)
            {
                this.DataHost.FillCachedData(this);
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitializeData()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void BindToData()
        {
			}

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        private void StartCaching(string MemberName)
        {
            this.DataHost.StartCaching(this, MemberName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        private void StopCaching(string MemberName)
        {
            this.DataHost.StopCaching(this, MemberName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        private bool IsCached(string MemberName)
        {
            return this.DataHost.IsCached(this, MemberName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        private void BeginInitialization()
        {
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        private void EndInitialization()
        {
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        private void InitializeControls()
        {
            this.CustomTaskPanes = new Microsoft.Office.Tools.CustomTaskPaneCollection(this.ItemProvider, this.HostContext, "CustomTaskPanes", this, "CustomTaskPanes");
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitializeComponents()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        private bool NeedsFill(string MemberName)
        {
            return this.DataHost.NeedsFill(this, MemberName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        protected override void OnShutdown()
        {
            this.CustomTaskPanes.Dispose();
            base.OnShutdown();
        }

        private void QuadeVo_Startup(object sender, System.EventArgs e)
        {
            try
            {
                log = TorteBex.Logging.Logger.Instance;
                log.WriteLine("QuadeVo Startup called.");

                Application.NewMail += new ApplicationEvents_11_NewMailEventHandler(Application_NewMail);
                ns = Application.GetNamespace("MAPI");
                ns.Logon(missing, missing, null, null);

                if (!int.TryParse(ConfigurationManager.AppSettings["CheckInterval"], out CheckInterval))
                {
                    CheckInterval = 10000;
                }

                new Microsoft.Office.Interop.Outlook.ApplicationClass();
                SynchronizationContext context = new WindowsFormsSynchronizationContext();
                TimerCallback callback = new TimerCallback(state => context.Post(PeriodicCheck_Elapsed, state));
                this.PeriodicCheck = new System.Threading.Timer(callback, null, 200, CheckInterval);

                log.WriteLine("QuadeVo Started.");
            }
            catch (System.Exception ex)
            {
                StackTrace st = new StackTrace(true);
                StackFrame sf = st.GetFrame(1);
                this.log.WriteLine("Error in " + sf.GetMethod().Name + "(" + sf.GetFileName() + " - Line#" + sf.GetFileLineNumber() + "): " + ex.Message + "\r\n");
                return;
            }


        }

        private void PeriodicCheck_Elapsed(Object state)
        {
            RemoveInboxItems();
            RemoveSentItems();
            RemoveDeletedItems();
        }

        private void Application_NewMail()
        {
            RemoveInboxItems();
            RemoveSentItems();
            RemoveDeletedItems();            
        }

        private void RemoveInboxItems()
        {
            
            try
            {
                DateTime dtNow = System.DateTime.Now;
                MAPIFolder olInbox = this.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
                foreach (MailItem item in olInbox.Items.OfType<MailItem>().ToList())
                {
                    if (item.Subject.IndexOf(UniqueTorteBexTestMessageIdentifier) >= 0)
                    {
                        TimeSpan ts = dtNow - item.ReceivedTime;

                        if (ts.TotalSeconds > 600)
                        {
                            item.Delete();
                        }
                    }
                }

            }
            catch (COMException exCOM)
            {
                StackTrace st = new StackTrace(true);
                StackFrame sf = st.GetFrame(1);
                string error = "Error in " + sf.GetMethod().Name + "(" + sf.GetFileName() + " - Line#" + sf.GetFileLineNumber() + "): " + exCOM.Message + ":MAPICODE=" + exCOM.ErrorCode.ToString();
                this.log.WriteLine(error + "\r\n");
            }
            catch (System.Exception ex)
            {
                StackTrace st = new StackTrace(true);
                StackFrame sf = st.GetFrame(1);
                this.log.WriteLine("Error in " + sf.GetMethod().Name + "(" + sf.GetFileName() + " - Line#" + sf.GetFileLineNumber() + "): " + ex.Message + "\r\n");
                return;
            }
        }

       

        private void RemoveDeletedItems()
        {
            try
            {
                MAPIFolder olDeleted = this.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
                foreach (MailItem item in olDeleted.Items.OfType<MailItem>().ToList())
                {
                    if (item.Subject.IndexOf(UniqueTorteBexTestMessageIdentifier) >= 0)
                    {
                        item.Delete();
                    }
                }

            }
            catch (COMException exCOM)
            {
                StackTrace st = new StackTrace(true);
                StackFrame sf = st.GetFrame(1);
                string error = "Error in " + sf.GetMethod().Name + "(" + sf.GetFileName() + " - Line#" + sf.GetFileLineNumber() + "): " + exCOM.Message + ":MAPICODE=" + exCOM.ErrorCode.ToString();
                this.log.WriteLine(error + "\r\n");
            }
            catch (System.Exception ex)
            {
                StackTrace st = new StackTrace(true);
                StackFrame sf = st.GetFrame(1);
                this.log.WriteLine("Error in " + sf.GetMethod().Name + "(" + sf.GetFileName() + " - Line#" + sf.GetFileLineNumber() + "): " + ex.Message + "\r\n");
                return;
            }
        }

        private void RemoveSentItems()
        {

            try
            {
                MAPIFolder olSentItems = this.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
                foreach (MailItem item in olSentItems.Items.OfType<MailItem>().ToList())
                {
                    if (item.Subject.IndexOf(UniqueTorteBexTestMessageIdentifier) >= 0)
                    {
                        item.Delete();
                    }
                }

			}
            catch (COMException exCOM)
            {
                StackTrace st = new StackTrace(true);
                StackFrame sf = st.GetFrame(1);
                string error = "Error in " + sf.GetMethod().Name + "(" + sf.GetFileName() + " - Line#" + sf.GetFileLineNumber() + "): " + exCOM.Message + ":MAPICODE=" + exCOM.ErrorCode.ToString();
                this.log.WriteLine(error + "\r\n");
            }
            catch (System.Exception ex)
            {
                StackTrace st = new StackTrace(true);
                StackFrame sf = st.GetFrame(1);
                this.log.WriteLine("Error in " + sf.GetMethod().Name + "(" + sf.GetFileName() + " - Line#" + sf.GetFileLineNumber() + "): " + ex.Message + "\r\n");
                return;
            }
        }

        private void QuadeVo_Shutdown(object sender, System.EventArgs e)
        {
            this.log.WriteLine("QuadeVo Shutdown called.");
            if (this.PeriodicCheck != null)
            {
                this.PeriodicCheck.Dispose();
            }
            if (ns != null)
            {
                ns.Logoff();
            }
        }

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(QuadeVo_Startup);
            this.Shutdown += new System.EventHandler(QuadeVo_Shutdown);
        }
    }
}
