// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Ribbon,
// Microsoft.Office.Tools.Outlook) and Microsoft.Office.Core: plain classes that a host drives
// through Context, PerformLoad, PerformClick and OnStartup.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Core
{
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType { Custom = 0, Office = 1 }

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    /// <summary>
    /// Creates the ribbon controls and keeps every ribbon built on it.
    /// </summary>
    public class RibbonFactory
    {
        internal readonly List<RibbonBase> m_lstRibbons = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
    }

    public class RibbonBase : Component
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            Tabs = new List<RibbonTab>();
            factory.m_lstRibbons.Add(this);
        }

        public RibbonFactory Factory { get; set; }
        /// <summary>The window the ribbon belongs to, an Inspector for a compose window.</summary>
        public object Context { get; set; }
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public List<RibbonTab> Tabs { get; private set; }
        public event RibbonUIEventHandler Load;

        public void PerformLoad()
        {
            if (Load != null)
            {
                Load(this, new RibbonUIEventArgs());
            }
        }

        /// <summary>
        /// SuspendLayout and ResumeLayout do nothing in this stub, unlike VSTO, where they pause
        /// and resume the ribbon's layout logic.
        /// </summary>
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
    }

    public class RibbonControl
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
        public string OfficeId { get; set; }
    }

    public class RibbonTab : RibbonControl
    {
        public RibbonTab()
        {
            ControlId = new RibbonControlId();
            Groups = new List<RibbonGroup>();
        }

        public RibbonControlId ControlId { get; private set; }
        public List<RibbonGroup> Groups { get; private set; }
    }

    public class RibbonGroup : RibbonControl
    {
        public RibbonGroup()
        {
            Items = new List<RibbonControl>();
        }

        public List<RibbonControl> Items { get; private set; }
    }

    public class RibbonButton : RibbonControl
    {
        public Core.RibbonControlSize ControlSize { get; set; }
        public System.Drawing.Image Image { get; set; }
        public bool ShowImage { get; set; }
        public event RibbonControlEventHandler Click;

        public void PerformClick()
        {
            if (Click != null)
            {
                Click(this, new RibbonControlEventArgs());
            }
        }
    }

    /// <summary>
    /// The ribbons made on a factory; a context collection holds only those of one window.
    /// </summary>
    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory m_factory;
        private object m_context;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            m_factory = factory;
        }

        protected T GetRibbon<T>() where T : RibbonBase
        {
            return m_factory.m_lstRibbons.OfType<T>().FirstOrDefault(r => m_context == null || r.Context == m_context);
        }

        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase
        {
            T collection = (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { m_factory }, null);
            collection.m_context = context;
            return collection;
        }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public class Factory
    {
        private readonly Ribbon.RibbonFactory m_ribbonFactory = new Ribbon.RibbonFactory();

        public Ribbon.RibbonFactory GetRibbonFactory()
        {
            return m_ribbonFactory;
        }
    }

    public class OutlookAddInBase
    {
        protected OutlookAddInBase(Factory factory, Interop.Outlook.Application application)
        {
            Application = application;
        }

        public Interop.Outlook.Application Application { get; private set; }
        public event EventHandler Startup;

        /// <summary>Raised by the host once the add-in is loaded.</summary>
        public void OnStartup()
        {
            if (Startup != null)
            {
                Startup(this, EventArgs.Empty);
            }
        }
    }
}
