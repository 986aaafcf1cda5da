namespace dalrato
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed partial class ThisAddIn : global::Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        /// <summary>
        /// Called by the host when it loads the add-in.
        /// </summary>
        public ThisAddIn(global::Microsoft.Office.Tools.Outlook.Factory factory, global::Microsoft.Office.Interop.Outlook.Application application) :
                base(factory, application)
        {
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            this.InternalStartup();
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }

        internal static global::Microsoft.Office.Tools.Outlook.Factory Factory { get; set; }

        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                return new ThisRibbonCollection(Factory.GetRibbonFactory());
            }
        }
    }
}
