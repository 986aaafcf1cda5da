/*
 * Shows the login form and, on OK, logs in and stores the result for the rest of the add-in. The
 * constructor fetches the service list and fills the login control with the username, password and
 * service code saved in Globals.ThisAddIn; if the fetch fails it shows the error and disables OK.
 * The OK handler validates the input, calls DalraToAPI.Authenticate, then stores credentials,
 * session id and server in Globals.ThisAddIn and saves settings before closing with OK. Any
 * failure shows a message and leaves the form open.
 */
using System;
using System.Windows.Forms;

namespace dalrato
{
    public partial class LoginDialog : Form
    {
        private bool bError;

        public LoginDialog()
        {
            InitializeComponent();

            // Populate list of services
            string strRet_FailureMessage = null;
            // This network call runs in the constructor, so any error box appears before the form
            // is shown.
            var lstServices = DalraToAPI.RetrieveSubscriptionServices(ref strRet_FailureMessage);
            
            bError = (!String.IsNullOrEmpty(strRet_FailureMessage));

            if (bError)
            {
                MessageBox.Show(strRet_FailureMessage);
                // With OK disabled only Cancel can close the form, and the ribbon click then ends
                // without inserting anything.
                btnOK.Enabled = false;
            }
            else
            {
                uctlLogin.BindServices(lstServices);

                // For selection from previous login
                uctlLogin.Username = Globals.ThisAddIn.Username;
                uctlLogin.Password = Globals.ThisAddIn.Password;
                uctlLogin.SelService = Globals.ThisAddIn.ServiceCode;
            }
        }
        
        private void btnOK_Click(System.Object sender, System.EventArgs e)
        {
            string server = null, strServiceSession;
            // IsValid returns an empty string for acceptable input, or the message to show.
            string sFailMsg = uctlLogin.IsValid();
            if (String.IsNullOrEmpty(sFailMsg))
            {
                strServiceSession = DalraToAPI.Authenticate(uctlLogin.Username, uctlLogin.Password, uctlLogin.SelService, ref server, ref sFailMsg);
                if (String.IsNullOrEmpty(sFailMsg))
                {
                    Globals.ThisAddIn.Username = uctlLogin.Username;
                    Globals.ThisAddIn.Password = uctlLogin.Password;
                    Globals.ThisAddIn.ServiceCode = uctlLogin.SelService;
                    Globals.ThisAddIn.SessionID = strServiceSession;
                    Globals.ThisAddIn.Server = server;

                    if (Globals.ThisAddIn.SolutionStorageSupported)
                    {
                        Globals.ThisAddIn.SaveSettings();
                    }
                    else
                    {
                        Globals.ThisAddIn.SaveSettings2XML();
                    }
                    // The OK button has no DialogResult of its own; setting it here only after a
                    // successful login is what closes the form, so failed attempts keep it open.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(sFailMsg, "Authentication Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                MessageBox.Show(sFailMsg, "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
