/*
 * Checks the add-in end to end against the storage replacement that StorageFixture starts once for
 * the "storage" collection: saving and reloading settings, the login dialog, browsing and sharing
 * in the selection dialog, uploads, and session renewal. Each test loads a fresh add-in with
 * StartAddIn, and most sign in as alice through LogIn or the login dialog. Modal answers each
 * modal dialog step by step, matching it by its title. All tests share one server and one files
 * root, so the tests that write files each use their own folder under alice's home, and listings
 * are filtered to the entries a test cares about.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace dalrato.Tests
{
    /// <summary>
    /// Joins the collection that holds the shared StorageFixture, so the server starts once for
    /// every class in it and not once per class.
    /// </summary>
    [Collection("storage")]
    public class JobTests : AddInTest
    {
        public JobTests(StorageFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void Start_LoadsTheSavedSettingsFromSolutionStorageElseFromTheXmlFile()
        {
            // Runs twice: with solution storage the settings go through SaveSettings, and without
            // it they go to the XML file, which the fixture keeps in a temporary config folder.
            foreach (bool bSolutionStorage in new[] { true, false })
            {
                var app = new Outlook.Application(bSolutionStorage);
                ThisAddIn addin = StartAddIn(app);
                Assert.Equal(bSolutionStorage, addin.SolutionStorageSupported);
                addin.Username = "u";
                addin.Password = "p";
                addin.ServiceCode = "c";
                addin.SessionID = "sid-" + bSolutionStorage;
                addin.Server = "s";
                if (bSolutionStorage)
                {
                    addin.SaveSettings();
                }
                else
                {
                    addin.SaveSettings2XML();
                }

                // The solution-storage pass restarts on the same application object, because the
                // saved values live with it. The XML pass uses a new application without solution
                // storage, so the values can only come from the file.
                ThisAddIn restarted = StartAddIn(bSolutionStorage ? app : new Outlook.Application(false));
                Assert.Equal(new[] { "u", "p", "c", "sid-" + bSolutionStorage, "s" },
                             new[] { restarted.Username, restarted.Password, restarted.ServiceCode, restarted.SessionID, restarted.Server });
            }
        }

        [Fact]
        public void Login_ChecksTheInputAndStoresTheSessionOnlyWhenAuthenticated()
        {
            var app = new Outlook.Application();
            ThisAddIn addin = StartAddIn(app);
            var lstServices = new List<string>();
            DialogResult result = DialogResult.None;
            string strSessionBeforeOK = "";
            // The service list is read again on every pass through the dialog, so lstServices ends
            // up holding what the last, successful pass showed.
            Action<Form, string> fnLogIn = (form, strPassword) =>
            {
                lstServices = Find<ComboBox>(form, "cboService").Items.Cast<ServiceSubscription>().Select(s => s.Name).ToList();
                FillLogin(form, strPassword);
            };

            using (var dlg = new LoginDialog())
            {
                // The empty password is refused before any request and shows "Invalid Input".
                // "wrong" reaches the server, which answers status:ERROR, giving "Authentication
                // Failed". Each message box is closed, the login dialog comes back, and the third
                // pass succeeds.
                Modal(() => result = dlg.ShowDialog(),
                      ("Login to e-storage", form => fnLogIn(form, "")),
                      ("Invalid Input", Close),
                      ("Login to e-storage", form => fnLogIn(form, "wrong")),
                      ("Authentication Failed", Close),
                      ("Login to e-storage", form => { strSessionBeforeOK = addin.SessionID; fnLogIn(form, "alice-secret"); }));
            }

            Assert.Equal(DialogResult.OK, result);
            // Read just before the last attempt, so a null value shows that the two rejected
            // attempts stored no session.
            Assert.Null(strSessionBeforeOK);
            // The combo box starts with an empty entry, followed by the service names in order;
            // FillLogin picks index 1, which gives ServiceCode "personal".
            Assert.Equal(new[] { "", "Personal Storage", "Business Storage" }, lstServices);
            Assert.Equal(new[] { "alice", "alice-secret", "personal", SERVER }, new[] { addin.Username, addin.Password, addin.ServiceCode, addin.Server });
            // 32 is the length of the server's session token, 16 random bytes written as hex.
            Assert.Equal(32, addin.SessionID.Length);
            // A new add-in on the same application loads the session that the login saved.
            Assert.Equal(addin.SessionID, StartAddIn(app).SessionID);
        }

        [Fact]
        public void Browse_OpensASubFolderAndGoesUp()
        {
            File.WriteAllText(Path.Combine(UserFolder("browse/sub"), "deep.txt"), "deep");
            DalraToAPI api = LogIn(StartAddIn(new Outlook.Application()));
            var lstSeen = new List<string>();
            // Records the folder label and, for the entries this test made, name/type pairs; the
            // filter drops other tests' folders that sit in alice's root too.
            Action<Form> fnSee = form => lstSeen.Add(Find<Label>(form, "lblFolder").Text + ":" + String.Join(",", from ListViewItem lvi in Find<ListView>(form, "lvwItems").Items
                                                                                                               where lvi.Text == "browse" || lvi.Text == "sub" || lvi.Text == "deep.txt"
                                                                                                               select lvi.Text + "/" + lvi.SubItems[1].Text));
            using (var dlg = new SelectionDialog(api))
            {
                Modal(() => dlg.ShowDialog(), ("Select files to share", form =>
                {
                    fnSee(form);
                    Open(form, "browse");
                    Open(form, "sub");
                    fnSee(form);
                    Click(form, "btnUp");
                    fnSee(form);
                    Click(form, "btnCancel");
                }));
            }

            // Traced: the root lists browse as a folder. Opening browse and then sub shows
            // "/browse/sub/" holding deep.txt. btnUp goes back to "/browse/", which lists sub.
            Assert.Equal(new[] { "/:browse/folder", "/browse/sub/:deep.txt/file", "/browse/:sub/folder" }, lstSeen);
        }

        [Fact]
        public void Upload_RenamesOnAClashAndReportsTheServersError()
        {
            string strFolder = UserFolder("upload");
            string strFile = Path.Combine(m_fixture.Root, "report.txt");
            File.WriteAllText(strFile, "quarterly");
            DalraToAPI api = LogIn(StartAddIn(new Outlook.Application()));

            // The first upload creates report.txt. The second clashes, and the server stores it as
            // stem plus counter, "report (1).txt", so both calls still report success.
            Assert.True(api.CallPutFile(strFile, "/upload/"));
            Assert.True(api.CallPutFile(strFile, "/upload/"));
            Assert.Equal("quarterly", File.ReadAllText(Path.Combine(strFolder, "report (1).txt")));

            // With no /missing folder, the server's errmsg comes back word for word as
            // LastAPIError; its path is the target folder plus the file name.
            Assert.False(api.CallPutFile(strFile, "/missing/"));
            Assert.Equal("Cannot upload to /missing/report.txt: folder not found.", api.LastAPIError);
        }

        [Fact]
        public void Share_RefusesNothingPickedAndMakesAPassPhraseLink()
        {
            File.WriteAllText(Path.Combine(UserFolder("share"), "plan.txt"), "the plan");
            DalraToAPI api = LogIn(StartAddIn(new Outlook.Application()));
            DialogResult result = DialogResult.None;

            using (var dlg = new SelectionDialog(api))
            {
                // OK with nothing selected shows "Invalid Selection". After that message is
                // closed, the same dialog is answered again: open share, select plan.txt (its only
                // item), set a pass phrase and confirm.
                Modal(() => result = dlg.ShowDialog(),
                      ("Select files to share", form => Click(form, "btnOK")),
                      ("Invalid Selection", Close),
                      ("Select files to share", form =>
                      {
                          Open(form, "share");
                          Find<ListView>(form, "lvwItems").Items[0].Selected = true;
                          Find<TextBox>(form, "txtPassPhrase").Text = "open sesame";
                          Click(form, "btnOK");
                      }));

                Assert.Equal(DialogResult.OK, result);
                DroppedItem item = dlg.DroppedItemsCollection.Single();
                Assert.Equal("plan.txt", item.Name);
                using (var web = new WebClient())
                {
                    // Without the pass phrase the pickup answers 403, which WebClient throws as a
                    // WebException. In the second URL, "+" decodes to a space and so matches "open
                    // sesame".
                    var ex = Assert.Throws<WebException>(() => web.DownloadString(item.SharedLink));
                    Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)ex.Response).StatusCode);
                    Assert.Equal("the plan", web.DownloadString(item.SharedLink + "?passphrase=open+sesame"));
                }
            }
        }

        [Fact]
        public void Renewal_LogsInAgainWithTheSavedCredentialsElseFails()
        {
            var app = new Outlook.Application();
            ThisAddIn addin = StartAddIn(app);
            LogIn(addin);
            string strOldSession = addin.SessionID;
            List<DirListItem> colListing;

            // The server never issued this session, so get_dir answers 401 "Invalid user profile".
            // The client then signs in again with the credentials saved in the add-in, retries,
            // and succeeds, and the restart below shows that the new session was saved.
            var api = new DalraToAPI("0000stale", SERVER);
            Assert.True(api.CallGetDir("/", out colListing));
            Assert.Equal(DalraToAPI.SessionRenewalStatus.Done, api.LastSessionRenewal);
            Assert.NotEqual(strOldSession, addin.SessionID);
            string strNewSession = addin.SessionID;
            addin = StartAddIn(app);
            Assert.Equal(strNewSession, addin.SessionID);

            // With the add-in's password changed, the renewal sign-in is rejected, so the call
            // fails and the sign-in error is reported.
            addin.Password = "changed";
            api = new DalraToAPI("0000stale", SERVER);
            Assert.False(api.CallGetDir("/", out colListing));
            Assert.Equal(DalraToAPI.SessionRenewalStatus.Failed, api.LastSessionRenewal);
            Assert.StartsWith("Authentication Failed", api.LastNetError);

            // A 401 from a proxy, with an HTML body or with JSON that lacks the two fields, is an
            // error and not an expired session.
            var listener = new HttpListener();
            // Plain HTTP on loopback plays a proxy that answers 401 without the storage server's
            // JSON fields.
            listener.Prefixes.Add("http://127.0.0.1:8401/");
            listener.Start();
            foreach (string strBody in new[] { "<html>Unauthorized</html>", "{\"status\":false}" })
            {
                // Each pass arms the listener for exactly one request, which the following
                // POSTWebCall makes.
                listener.BeginGetContext(ar =>
                {
                    HttpListenerResponse response = listener.EndGetContext(ar).Response;
                    response.StatusCode = 401;
                    response.Close(System.Text.Encoding.UTF8.GetBytes(strBody), false);
                }, null);
                Assert.False(api.POSTWebCall(new Uri("http://127.0.0.1:8401/storage/bin/api/get_dir.cgi"), "sid=0000stale"));
                Assert.Equal(DalraToAPI.SessionRenewalStatus.NotRequired, api.LastSessionRenewal);
                Assert.Contains("(401)", api.LastNetError);
            }
            listener.Stop();
        }
    }
}
