using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dalrato.Tests
{
    /// <summary>
    /// Runs the storage replacement on a temporary root for the whole run; settings files go to a
    /// temporary folder too.
    /// </summary>
    public sealed class StorageFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "dalrato-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Process m_server;

        public StorageFixture()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Directory.CreateDirectory(Path.Combine(Root, "files"));
            // tests/bin/<Configuration>/net48/ -> stubs/StorageServer/bin/<Configuration>/net10.0/
            var bin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
            string server = Path.Combine(bin.Parent.Parent.Parent.Parent.FullName, "stubs", "StorageServer", "bin", bin.Parent.Name, "net10.0", "StorageServer.dll");
            string strFailure = null;
            if (DalraToAPI.RetrieveSubscriptionServices(ref strFailure) != null)
            {
                throw new InvalidOperationException("A storage replacement runs already; stop it first.");
            }
            m_server = Process.Start(new ProcessStartInfo("dotnet", String.Format("\"{0}\" --root \"{1}\"", server, Path.Combine(Root, "files"))) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                if (DalraToAPI.RetrieveSubscriptionServices(ref strFailure) != null)
                {
                    return;
                }
                Thread.Sleep(200);
            }
            throw new InvalidOperationException("The storage replacement did not start: " + server);
        }

        public void Dispose()
        {
            m_server.Kill();
            m_server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    [CollectionDefinition("storage")]
    public class StorageCollection : ICollectionFixture<StorageFixture>
    {
    }

    /// <summary>
    /// What the tests share: loading the add-in as Outlook does, and answering modal dialogs from a
    /// WinForms timer.
    /// </summary>
    public abstract class AddInTest
    {
        public const string SERVER = "storage.fileshare.example";
        protected readonly StorageFixture m_fixture;

        protected AddInTest(StorageFixture fixture)
        {
            m_fixture = fixture;
        }

        protected string UserFolder(string strPath)
        {
            string strFolder = Path.Combine(m_fixture.Root, "files", "alice", strPath);
            Directory.CreateDirectory(strFolder);
            return strFolder;
        }

        /// <summary>
        /// Loads the add-in as Outlook does.
        /// </summary>
        protected static ThisAddIn StartAddIn(Outlook.Application app)
        {
            var addin = new ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), app);
            addin.OnStartup();
            return addin;
        }

        /// <summary>
        /// Starts the add-in with alice's saved login and returns a client on her session.
        /// </summary>
        protected static DalraToAPI LogIn(ThisAddIn addin)
        {
            string server = null, strFailure = null;
            addin.Username = "alice";
            addin.Password = "alice-secret";
            addin.ServiceCode = "personal";
            addin.SessionID = DalraToAPI.Authenticate(addin.Username, addin.Password, addin.ServiceCode, ref server, ref strFailure);
            addin.Server = server;
            return new DalraToAPI(addin.SessionID, server);
        }

        protected static T Find<T>(Form form, string strName) where T : Control
        {
            return (T)form.Controls.Find(strName, true).Single();
        }

        protected static void Click(Form form, string strName)
        {
            Find<Button>(form, strName).PerformClick();
        }

        /// <summary>
        /// Enters alice's login with that password in the login dialog and clicks OK.
        /// </summary>
        protected static void FillLogin(Form form, string strPassword)
        {
            Find<TextBox>(form, "txtUsername").Text = "alice";
            Find<TextBox>(form, "txtPassword").Text = strPassword;
            Find<ComboBox>(form, "cboService").SelectedIndex = 1;
            Click(form, "btnOK");
        }

        /// <summary>
        /// Picks the item of that name in the selection dialog's list, then activates it as a
        /// double-click does.
        /// </summary>
        protected static void Open(Form form, string strName)
        {
            ListView lvwItems = Find<ListView>(form, "lvwItems");
            lvwItems.Items.Cast<ListViewItem>().Single(lvi => lvi.Text == strName).Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lvwItems, new object[] { EventArgs.Empty });
        }

        protected static void Close(Form form)
        {
            form.Close();
        }

        /// <summary>
        /// Runs fnShow, which opens a modal dialog; each step waits for the newest form to carry
        /// its title, then acts on it. Fails unless every step ran.
        /// </summary>
        protected static void Modal(Action fnShow, params (string title, Action<Form> act)[] steps)
        {
            int iStep = 0, iTicks = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (form == null)
                    {
                        return;
                    }
                    if (iStep < steps.Length && form.Text == steps[iStep].title)
                    {
                        // Run outside the tick: Mono fires no timer again while its tick runs, and
                        // the step may open another modal dialog.
                        Action<Form> act = steps[iStep++].act;
                        iTicks = 0;
                        form.BeginInvoke(act, form);
                    }
                    else if (++iTicks > 400)
                    {
                        // A dialog nobody expected: close it, so that the test fails instead of hanging.
                        form.Close();
                    }
                };
                timer.Start();
                fnShow();
            }
            Assert.Equal(steps.Length, iStep);
        }
    }
}
