/*
 * Browses the remote storage folder by folder through DalraToAPI, uploads local files into the
 * folder shown, and turns the selected rows into shared items. ShowFolder is the only method that
 * lists a folder and moves m_strFolder, and Up, opening a folder row and uploading all go through
 * it, so the current path changes only after a listing succeeds. OK sends the selected paths, the
 * day count and the pass phrase to CallDropTo and keeps the result for DroppedItemsCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace dalrato
{
    /// <summary>
    /// Browses the storage, uploads local files into the shown folder and creates share links for
    /// the picked items. Folder paths start and end with "/", e.g. "/" or "/docs/".
    /// </summary>
    public partial class SelectionDialog : Form
    {
        private DalraToAPI m_api;
        /// <summary>
        /// The folder being listed, which only ShowFolder changes; it must keep its trailing "/"
        /// because child paths are built by appending a name to it.
        /// </summary>
        private string m_strFolder = "/";
        /// <summary>
        /// Filled through the out argument of CallDropTo in btnOK_Click, and null before that.
        /// </summary>
        private List<DroppedItem> m_colDroppedItems;

        /// <summary>
        /// Set once CallDropTo succeeds, just before the dialog closes with OK.
        /// </summary>
        public List<DroppedItem> DroppedItemsCollection { get { return m_colDroppedItems; } }

        public SelectionDialog(DalraToAPI api)
        {
            InitializeComponent();

            m_api = api;
            // Lists the root before the form is shown, so a failing listing shows its message
            // first and leaves the list empty with m_strFolder still "/".
            ShowFolder("/");
        }

        /// <summary>
        /// Lists the folder. On failure the error is shown and the previous folder stays.
        /// </summary>
        private void ShowFolder(string strFolder)
        {
            List<DirListItem> colDirListing;
            if (!m_api.CallGetDir(strFolder, out colDirListing))
            {
                MessageBox.Show(m_api.LastNetError, "Storage Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            m_strFolder = strFolder;
            lblFolder.Text = strFolder;
            // The Up button is enabled only below the root.
            btnUp.Enabled = (strFolder != "/");

            // Items are refilled between BeginUpdate and EndUpdate so that the list repaints once,
            // not once per row.
            lvwItems.BeginUpdate();
            lvwItems.Items.Clear();
            foreach (DirListItem item in colDirListing)
            {
                ListViewItem lvi = lvwItems.Items.Add(item.Name);
                lvi.SubItems.Add(item.Type);
                // The Tag keeps the DirListItem so that lvwItems_ItemActivate can read its Type
                // without parsing the subitem text.
                lvi.Tag = item;
            }
            lvwItems.EndUpdate();
        }

        /// <summary>
        /// TrimEnd drops the trailing slash so that LastIndexOf finds the parent's slash:
        /// "/docs/sub" has its last "/" at index 5, and keeping 6 characters gives "/docs/".
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            // "/docs/sub/" goes up to "/docs/".
            ShowFolder(m_strFolder.Substring(0, m_strFolder.TrimEnd('/').LastIndexOf('/') + 1));
        }

        private void lvwItems_ItemActivate(object sender, EventArgs e)
        {
            // Acts only when exactly one row is selected, and only a folder row moves the listing;
            // activating a file or several rows does nothing.
            DirListItem item = (lvwItems.SelectedItems.Count == 1) ? (DirListItem)lvwItems.SelectedItems[0].Tag : null;
            if (item != null && item.Type == "folder")
            {
                // Appending the name and "/" keeps the trailing slash, e.g. "/docs/" and "sub"
                // give "/docs/sub/".
                ShowFolder(m_strFolder + item.Name + "/");
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Multiselect = true;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                foreach (string strFile in dlg.FileNames)
                {
                    // Files go up one at a time into the shown folder; the first failure stops the
                    // loop, and files already sent stay uploaded.
                    if (!m_api.CallPutFile(strFile, m_strFolder))
                    {
                        // Shows the API's own error when there is one, else the network error.
                        MessageBox.Show(String.IsNullOrEmpty(m_api.LastAPIError) ? m_api.LastNetError : m_api.LastAPIError, "Upload Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    }
                }
            }
            // Relists after any upload attempt, including a failed one, so that files uploaded
            // before the failure appear; a cancelled file picker returns earlier and skips this.
            ShowFolder(m_strFolder);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Rejects an empty selection and one of more than MAX_DROP_ITEMS rows before any call
            // is made.
            if (lvwItems.SelectedItems.Count == 0 || lvwItems.SelectedItems.Count > DalraToAPI.MAX_DROP_ITEMS)
            {
                MessageBox.Show(String.Format("Pick between 1 and {0} files or folders.", DalraToAPI.MAX_DROP_ITEMS), "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Each path is the current folder plus the row text, so a folder is sent without a
            // trailing slash, e.g. "/docs/" and "sub" give "/docs/sub".
            List<string> colItemPaths = (from ListViewItem lvi in lvwItems.SelectedItems
                                         select m_strFolder + lvi.Text).ToList();
            // nudDays only allows whole numbers from 1 to 365, so the cast to int loses nothing.
            if (m_api.CallDropTo(colItemPaths, (int)nudDays.Value, txtPassPhrase.Text, out m_colDroppedItems))
            {
                // Closes the modal dialog, because btnOK has no DialogResult of its own.
                DialogResult = DialogResult.OK;
            }
            else
            {
                // On failure only LastNetError is shown and the dialog stays open so that the user
                // can try again.
                MessageBox.Show(m_api.LastNetError, "Share Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
