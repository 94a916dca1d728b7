// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Outlook,
// Microsoft.VisualStudio.Tools.Applications.Runtime): the add-in base class, form region plumbing and attributes
// the add-in's generated start part and form region designers use, plus the Host* entry points through which the
// host program (stubs/Outlook) or a test plays Outlook's part: start, shutdown, ribbons, form regions.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { Index = index; }
        public int Index { get; private set; }
    }
}

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase
    {
        private bool fRibbonCreated;
        private Microsoft.Office.Core.IRibbonExtensibility fRibbon;

        protected AddInBase(string primaryCookie, string identifier) { }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected virtual void Initialize() { }
        protected virtual void FinishInitialization() { OnStartup(); }
        protected virtual void OnStartup() { Startup?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnShutdown() { Shutdown?.Invoke(this, EventArgs.Empty); }

        // The host item for a cookie: for Outlook the running Application (all Application objects share one session).
        protected T GetHostItem<T>(Type type, string cookie)
        {
            if (type.IsAssignableFrom(typeof(Application)) && typeof(T).IsAssignableFrom(typeof(Application)))
                return (T)(object)new Application();
            throw new ArgumentException("No host item of type " + type.FullName + " for cookie '" + cookie + "'");
        }

        protected virtual Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject() { return null; }

        // host side
        public void HostStartup()
        {
            Initialize();
            FinishInitialization();
        }

        public void HostShutdown() { OnShutdown(); }

        public Microsoft.Office.Core.IRibbonExtensibility HostRibbon
        {
            get
            {
                if (!fRibbonCreated)
                {
                    fRibbon = CreateRibbonExtensibilityObject();
                    fRibbonCreated = true;
                }
                return fRibbon;
            }
        }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public abstract class OutlookAddInBase : Microsoft.Office.Tools.AddInBase
    {
        private IFormRegionFactory[] fFormRegionFactories;

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
            : base(primaryCookie, identifier) { }

        protected virtual IFormRegionFactory[] CreateFormRegionFactories() { return new IFormRegionFactory[0]; }

        // The open form regions shown in a window: an Inspector, or an Explorer for the regions in its reading pane.
        public FormRegionCollectionBase GetFormRegions(object window, Type collectionType)
        {
            // Every Explorer gets all regions that have no Inspector, so reading panes of
            // different explorers are not told apart here, while in a VSTO add-in each explorer
            // window has its own form regions.
            IList<IFormRegion> lRegions = FormRegionBase.OpenRegions()
                .Where(r => r.OutlookFormRegion != null && (window is Explorer ? r.OutlookFormRegion.Inspector == null : ReferenceEquals(r.OutlookFormRegion.Inspector, window)))
                .Cast<IFormRegion>().ToList();
            return (FormRegionCollectionBase)Activator.CreateInstance(collectionType, lRegions);
        }

        public IFormRegionFactory[] HostFormRegionFactories
        {
            get
            {
                if (fFormRegionFactories == null)
                    fFormRegionFactories = CreateFormRegionFactories() ?? new IFormRegionFactory[0];
                return fFormRegionFactories;
            }
        }
    }

    public class Factory
    {
        public FormRegionManifest CreateFormRegionManifest() { return new FormRegionManifest(); }

        public FormRegionInitializingEventArgs CreateFormRegionInitializingEventArgs(object outlookItem, OlFormRegionMode formRegionMode, OlFormRegionSize formRegionSize, bool cancel)
        {
            // The mode and size are dropped, so these event arguments carry only the item and the
            // cancel flag, whereas the real FormRegionInitializingEventArgs also reports
            // FormRegionMode and FormRegionSize.
            return new FormRegionInitializingEventArgs(outlookItem, cancel);
        }
    }

    public interface IFormRegion
    {
        object OutlookItem { get; }
        FormRegion OutlookFormRegion { get; }
        IFormRegionFactory Factory { get; }
    }

    public interface IFormRegionFactory
    {
        IFormRegion CreateFormRegion(FormRegion formRegion);
        byte[] GetFormRegionStorage(object outlookItem, OlFormRegionMode formRegionMode, OlFormRegionSize formRegionSize);
        bool IsDisplayedForItem(object outlookItem, OlFormRegionMode formRegionMode, OlFormRegionSize formRegionSize);
        FormRegionKindConstants Kind { get; }
        FormRegionManifest Manifest { get; }
    }

    public enum FormRegionKindConstants { WindowsForms = 0, Ofs = 1 }

    public enum FormRegionType { Adjoining = 0, Separate = 1, Replacement = 2, ReplaceAll = 3 }

    /// <summary>
    /// Only the Window and Read icons exist in this stub; the real class has further icons, such as
    /// Page.
    /// </summary>
    public class FormRegionManifestIcons
    {
        public System.Drawing.Icon Window { get; set; }
        public System.Drawing.Icon Read { get; set; }
    }

    public class FormRegionManifest
    {
        public FormRegionManifest()
        {
            Icons = new FormRegionManifestIcons();
            ShowInspectorCompose = true;
            ShowInspectorRead = true;
            ShowReadingPane = true;
        }

        public string Contact { get; set; }
        public bool ExactMessageClass { get; set; }
        public string FormRegionName { get; set; }
        public FormRegionType FormRegionType { get; set; }
        public bool Hidden { get; set; }
        public FormRegionManifestIcons Icons { get; private set; }
        public bool ShowInspectorCompose { get; set; }
        public bool ShowInspectorRead { get; set; }
        public bool ShowReadingPane { get; set; }
        public string Title { get; set; }
        public string Version { get; set; }
    }

    public class FormRegionInitializingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public FormRegionInitializingEventArgs(object outlookItem, bool cancel)
            : base(cancel)
        {
            OutlookItem = outlookItem;
        }

        public object OutlookItem { get; private set; }
    }

    public delegate void FormRegionInitializingEventHandler(object sender, FormRegionInitializingEventArgs e);

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FormRegionMessageClassAttribute : Attribute
    {
        public FormRegionMessageClassAttribute(string messageClass) { MessageClass = messageClass; }
        public string MessageClass { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FormRegionNameAttribute : Attribute
    {
        public FormRegionNameAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class FormRegionBase : System.Windows.Forms.UserControl, IFormRegion
    {
        private static readonly List<FormRegionBase> fOpenRegions = new List<FormRegionBase>();

        // Outlook creates a region for a window it opens; from then on the region counts as open in that window.
        public FormRegionBase(Factory factory, FormRegion formRegion)
        {
            OutlookFormRegion = formRegion;
            lock (fOpenRegions) fOpenRegions.Add(this);
        }

        internal static List<FormRegionBase> OpenRegions()
        {
            lock (fOpenRegions) return new List<FormRegionBase>(fOpenRegions);
        }

        public object OutlookItem { get { return OutlookFormRegion == null ? null : (object)OutlookFormRegion.Item; } }
        public FormRegion OutlookFormRegion { get; private set; }
        public IFormRegionFactory Factory { get; set; }

        /// <summary>
        /// Nothing but HostShow and HostClose raises these two events here, and HostClose raises
        /// FormRegionClosed only for a region still listed as open; in a VSTO add-in Outlook raises
        /// them as it shows and closes the region.
        /// </summary>
        public event EventHandler FormRegionShowing;
        public event EventHandler FormRegionClosed;

        // host side
        public void HostShow() { FormRegionShowing?.Invoke(this, EventArgs.Empty); }

        public void HostClose()
        {
            bool lWasOpen;
            lock (fOpenRegions) lWasOpen = fOpenRegions.Remove(this);
            if (lWasOpen) FormRegionClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class FormRegionCollectionBase : ReadOnlyCollection<IFormRegion>
    {
        public FormRegionCollectionBase(IList<IFormRegion> list) : base(list) { }
    }
}
