/*
 * Runs the compose window's ribbon button, which inserts shared links to stored files into the
 * message being written. A click first makes sure a session exists: if Globals.ThisAddIn holds no
 * session id, the login dialog runs and stores one there. It then builds a DalraToAPI from that
 * session and server and opens the selection dialog with it. Each item picked gets a link written
 * at the cursor of the Word editor, as plain text or as a hyperlink, depending on the message's
 * body format.
 */
using System;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;

namespace dalrato
{
    public partial class AddinRibbon
    {
        private void AddinRibbon_Load(object sender, RibbonUIEventArgs e)
        {
                
        
        }


        private void rxbtnFileLink_Click(object sender, RibbonControlEventArgs e)
        {
            // The designer sets this ribbon's type to the mail compose window, so its Context is
            // the Inspector of the message being written.
            Outlook.Inspector inspector = this.Context as Outlook.Inspector;
            Word.Document documentWord = inspector.WordEditor as Word.Document;

            Outlook.MailItem mailItem = inspector.CurrentItem as Outlook.MailItem;
            // The format is read once, before any dialog opens, and chooses between typed URLs and
            // Word hyperlinks for every item.
            bool isPlaintext = mailItem.BodyFormat == Outlook.OlBodyFormat.olFormatPlain;

            DalraToAPI api = null;
            bool bNewSession = false;
            bool bNewSessionOK = true;

            // An empty or null session id means no login has succeeded yet, so the login dialog
            // must run before any API call.
            if (String.IsNullOrEmpty(Globals.ThisAddIn.SessionID))
            {
                bNewSession = true;
            }
            else
            {
                api = new DalraToAPI(Globals.ThisAddIn.SessionID, Globals.ThisAddIn.Server);
            }

            if (bNewSession)
            {
                using (LoginDialog dlg = new LoginDialog())
                {
                    // On OK the login dialog has already stored the new session id and server in
                    // Globals.ThisAddIn; Cancel ends the click with nothing inserted.
                    bNewSessionOK = (dlg.ShowDialog() == DialogResult.OK);
                }
            }

            if (!bNewSessionOK)
            {
                return;
            }

            // The API object is built only after a login so that it picks up the session id and
            // server the dialog just stored.
            if (api == null)
            {
                api = new DalraToAPI(Globals.ThisAddIn.SessionID, Globals.ThisAddIn.Server);
            }

            // display dialog
            using (SelectionDialog selFiles = new SelectionDialog(api))
            {
                if (selFiles.ShowDialog() == DialogResult.OK)
                {
                    Word.Selection selection = documentWord.Application.Selection;

                    // Collapsing to the start keeps any selected text; links are inserted in front
                    // of it rather than replacing it.
                    Object collapseDirection = Word.WdCollapseDirection.wdCollapseStart;
                    selection.Collapse(ref collapseDirection);

                    foreach (DroppedItem di in selFiles.DroppedItemsCollection)
                    {
                        if (isPlaintext)
                        {
                            // Plain-text bodies get the bare URL only, since they can hold no
                            // hyperlinks.
                            selection.TypeText(di.SharedLink.ToString());
                        }
                        else 
                        {
                            Word.Hyperlinks hyperlinks = documentWord.Hyperlinks;
                            Object strAddress = di.SharedLink.ToString();
                            Object varSubAddress = System.Type.Missing;
                            Object varScreenTip = System.Type.Missing;
                            // The visible text shows both name and URL, e.g. "report.pdf (URL)",
                            // so the link still reads in a client that drops hyperlinks.
                            Object varTextToDisplay = String.Format("{0} ({1})", di.Name, di.SharedLink.ToString());
                            Object varTarget = System.Type.Missing;
                            hyperlinks.Add(selection.Range, ref strAddress, ref varSubAddress, ref varScreenTip, ref varTextToDisplay, ref varTarget);
                        }

                        // A paragraph break after each item puts every link on its own line.
                        selection.TypeParagraph();
                    }
                }
            }
        }


    }
}
