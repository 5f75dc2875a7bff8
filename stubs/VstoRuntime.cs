// Stand-in for the VSTO runtime that loads an Outlook add-in, which can't run here: only what QuadeVo.cs uses.
namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public sealed class StartupObjectAttribute : System.Attribute
    {
        public StartupObjectAttribute(int order)
        {
        }
    }

    public interface IEntryPoint
    {
    }
}

namespace Microsoft.VisualStudio.Tools.Office
{
    public interface IOfficeEntryPoint
    {
        void Initialize();

        void InitializeDataBindings();

        void FinishInitialization();

        void OnShutdown();
    }
}

namespace Microsoft.Office.Tools
{
    public interface ICachedDataHost
    {
        bool IsCacheInitialized { get; }

        void FillCachedData(object hostItem);

        void StartCaching(object hostItem, string memberName);

        void StopCaching(object hostItem, string memberName);

        bool IsCached(object hostItem, string memberName);

        bool NeedsFill(object hostItem, string memberName);
    }

    public class CustomTaskPaneCollection
    {
        public CustomTaskPaneCollection(object itemProvider, object hostContext, string primaryCookie, object container, string identifier)
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    using System;
    using Microsoft.VisualStudio.Tools.Office;

    public class OutlookAddIn : IOfficeEntryPoint
    {
        public OutlookAddIn(string primaryCookie, string identifier)
        {
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        protected object ItemProvider
        {
            get { return null; }
        }

        protected object HostContext
        {
            get { return null; }
        }

        // An Outlook add-in caches no data: the runtime hands it no data host.
        protected Microsoft.Office.Tools.ICachedDataHost DataHost
        {
            get { return null; }
        }

        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)(object)new Microsoft.Office.Interop.Outlook.ApplicationClass();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual void OnStartup()
        {
            if (this.Startup != null)
            {
                this.Startup(this, EventArgs.Empty);
            }
        }

        protected virtual void OnShutdown()
        {
            if (this.Shutdown != null)
            {
                this.Shutdown(this, EventArgs.Empty);
            }
        }

        void IOfficeEntryPoint.Initialize()
        {
            this.Initialize();
        }

        void IOfficeEntryPoint.InitializeDataBindings()
        {
            this.InitializeDataBindings();
        }

        void IOfficeEntryPoint.FinishInitialization()
        {
            this.FinishInitialization();
        }

        void IOfficeEntryPoint.OnShutdown()
        {
            this.OnShutdown();
        }
    }
}
