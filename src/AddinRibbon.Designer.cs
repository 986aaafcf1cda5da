using System.IO;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;

namespace dalrato
{
    partial class AddinRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private System.ComponentModel.IContainer components;

        public AddinRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            this.InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddinRibbon));
            this.rxtabNewMail = this.Factory.CreateRibbonTab();
            this.rxgrpDalraTo = this.Factory.CreateRibbonGroup();
            this.rxbtnFileLink = this.Factory.CreateRibbonButton();
            this.rxtabNewMail.SuspendLayout();
            this.rxgrpDalraTo.SuspendLayout();
            this.SuspendLayout();
            // 
            // rxtabNewMail
            // 
            this.rxtabNewMail.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.rxtabNewMail.ControlId.OfficeId = "TabNewMailMessage";
            this.rxtabNewMail.Groups.Add(this.rxgrpDalraTo);
            this.rxtabNewMail.Label = "TabNewMailMessage";
            this.rxtabNewMail.Name = "rxtabNewMail";
            // 
            // rxgrpDalraTo
            // 
            this.rxgrpDalraTo.Items.Add(this.rxbtnFileLink);
            this.rxgrpDalraTo.Label = "e-storage";
            this.rxgrpDalraTo.Name = "rxgrpDalraTo";
            // 
            // rxbtnFileLink
            // 
            this.rxbtnFileLink.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.rxbtnFileLink.Image = ((System.Drawing.Image)(resources.GetObject("rxbtnFileLink.Image")));
            this.rxbtnFileLink.Label = "Send File Link";
            this.rxbtnFileLink.Name = "rxbtnFileLink";
            this.rxbtnFileLink.ShowImage = true;
            this.rxbtnFileLink.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.rxbtnFileLink_Click);
            // 
            // AddinRibbon
            // 
            this.Name = "AddinRibbon";
            this.RibbonType = "Microsoft.Outlook.Mail.Compose";
            this.Tabs.Add(this.rxtabNewMail);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.AddinRibbon_Load);
            this.rxtabNewMail.ResumeLayout(false);
            this.rxtabNewMail.PerformLayout();
            this.rxgrpDalraTo.ResumeLayout(false);
            this.rxgrpDalraTo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        internal Microsoft.Office.Tools.Ribbon.RibbonTab rxtabNewMail;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup rxgrpDalraTo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton rxbtnFileLink;
    }
}
