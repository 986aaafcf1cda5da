using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace dalrato
{
    /// <summary>
    /// Login input: user name, password and the service chosen from the service list.
    /// </summary>
    public partial class OptionsUCtrl : UserControl
    {
        // Kept so that a service set before BindServices is selected once the list is there.
        private string m_strSelService = "";

        public OptionsUCtrl()
        {
            InitializeComponent();
        }

        public string Username
        {
            get { return txtUsername.Text; }
            set { txtUsername.Text = value; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
            set { txtPassword.Text = value; }
        }

        /// <summary>
        /// The chosen service's Value, or "" when none is chosen.
        /// </summary>
        public string SelService
        {
            get
            {
                ServiceSubscription svc = cboService.SelectedItem as ServiceSubscription;
                return (svc == null) ? "" : svc.Value;
            }
            set
            {
                m_strSelService = value;
                SelectService();
            }
        }

        public void BindServices(List<ServiceSubscription> lstServices)
        {
            cboService.Items.Clear();
            cboService.Items.AddRange(lstServices.ToArray());
            SelectService();
        }

        /// <summary>
        /// Returns an empty string when all three fields are given, else the message to show.
        /// </summary>
        public string IsValid()
        {
            string strMessage = "";
            if (String.IsNullOrEmpty(Username))
            {
                strMessage += "Enter the user name.\r\n";
            }
            if (String.IsNullOrEmpty(Password))
            {
                strMessage += "Enter the password.\r\n";
            }
            if (String.IsNullOrEmpty(SelService))
            {
                strMessage += "Choose a service.\r\n";
            }
            return strMessage;
        }

        private void SelectService()
        {
            cboService.SelectedItem = cboService.Items.Cast<ServiceSubscription>().FirstOrDefault(s => s.Value == m_strSelService);
        }
    }
}
