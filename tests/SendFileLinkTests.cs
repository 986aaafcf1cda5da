/*
 * Drives the "Send File Link" button of compose windows built over Word documents kept in memory.
 * Without a session the button first opens the login dialog; cancelling it leaves the text and the
 * session untouched. Logging in and picking both files in the send folder puts one link per
 * paragraph ahead of the existing text: hyperlinks reading "name (address)" in an HTML mail, bare
 * pickup URLs in a plain-text mail. The second window shows that the session from the first login
 * is reused.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;

namespace dalrato.Tests
{
    [Collection("storage")]
    public class SendFileLinkTests : AddInTest
    {
        public SendFileLinkTests(StorageFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Opens a compose window on the document and returns its "Send File Link" button, as
        /// Outlook shows it.
        /// </summary>
        private static RibbonButton ComposeWindowButton(Outlook.OlBodyFormat format, Word.Document document)
        {
            var mail = new Outlook.MailItem();
            mail.BodyFormat = format;
            var ribbon = new AddinRibbon();
            ribbon.Context = new Outlook.Inspector(mail, document);
            ribbon.PerformLoad();
            // The button is looked up across all tabs and groups by its label, and Single fails
            // the test if there is none or more than one.
            return (from tab in ribbon.Tabs from grp in tab.Groups from item in grp.Items select item).OfType<RibbonButton>().Single(b => b.Label == "Send File Link");
        }

        /// <summary>
        /// The send folder holds just a.txt and b.txt, so selecting every item picks both.
        /// </summary>
        private static void PickBoth(Form form)
        {
            Open(form, "send");
            foreach (ListViewItem lvi in Find<ListView>(form, "lvwItems").Items)
            {
                lvi.Selected = true;
            }
            Click(form, "btnOK");
        }

        [Fact]
        public void SendFileLink_LogsInOnceThenPutsOneLinkALineBeforeTheText()
        {
            File.WriteAllText(Path.Combine(UserFolder("send"), "a.txt"), "a");
            File.WriteAllText(Path.Combine(UserFolder("send"), "b.txt"), "b");
            ThisAddIn addin = StartAddIn(new Outlook.Application());
            var docHtml = new Word.Document("Hello.");
            // The selection spans the whole of "Hello." (0 to 6), so the text kept at the end
            // shows that the links are put in ahead of the selection and don't overwrite it.
            docHtml.Application.Selection.End = 6;
            RibbonButton btnHtml = ComposeWindowButton(Outlook.OlBodyFormat.olFormatHTML, docHtml);

            Modal(btnHtml.PerformClick, ("Login to e-storage", form => Click(form, "btnCancel")));
            Assert.Equal("Hello.", docHtml.Content.Text);
            Assert.Null(addin.SessionID);

            Modal(btnHtml.PerformClick,
                  ("Login to e-storage", form => FillLogin(form, "alice-secret")),
                  ("Select files to share", PickBoth));
            Word.Hyperlink[] links = docHtml.Hyperlinks.ToArray();
            // Split on the paragraph mark: each link is its own paragraph, "name (address)", in
            // the order picked, and the original text comes last.
            Assert.Equal(new[] { "a.txt (" + links[0].Address + ")", "b.txt (" + links[1].Address + ")", "Hello." }, docHtml.Content.Text.Split('\r'));
            Assert.Equal(new[] { "a.txt (" + links[0].Address + ")", "b.txt (" + links[1].Address + ")" }, links.Select(l => l.TextToDisplay));
            Assert.StartsWith("https://" + SERVER + "/pickup/", links[0].Address);

            // The session is held now: no login dialog, and a plain-text mail gets the bare links.
            var docPlain = new Word.Document("Hi.");
            // Only the selection dialog is answered here; a login dialog would go unanswered, get
            // closed, and fail the test.
            Modal(ComposeWindowButton(Outlook.OlBodyFormat.olFormatPlain, docPlain).PerformClick, ("Select files to share", PickBoth));
            string[] lines = docPlain.Content.Text.Split('\r');
            Assert.Equal(3, lines.Length);
            Assert.All(lines.Take(2), line => Assert.StartsWith("https://" + SERVER + "/pickup/", line));
            Assert.Equal("Hi.", lines[2]);
            // A plain-text body gets the URLs as typed text, so no hyperlinks are added.
            Assert.Empty(docPlain.Hyperlinks);
        }
    }
}
