// Stands in for Outlook: loads the add-in, opens a compose window, clicks "Send File Link", then
// prints the mail body, one paragraph a line, and its hyperlinks.
// Options: --plain (a plain-text mail), --no-solution-storage (a store without solution storage).
using System;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;

namespace OutlookHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var application = new Outlook.Application(!args.Contains("--no-solution-storage"));
            new dalrato.ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), application).OnStartup();

            var mail = new Outlook.MailItem();
            mail.BodyFormat = args.Contains("--plain") ? Outlook.OlBodyFormat.olFormatPlain : Outlook.OlBodyFormat.olFormatHTML;
            var document = new Word.Document("Here are the files we talked about.");

            var ribbon = new dalrato.AddinRibbon();
            ribbon.Context = new Outlook.Inspector(mail, document);
            ribbon.PerformLoad();
            var button = (from tab in ribbon.Tabs
                          from grp in tab.Groups
                          from item in grp.Items
                          where item.Label == "Send File Link"
                          select (RibbonButton)item).Single();
            button.PerformClick();

            foreach (string strParagraph in document.Content.Text.Split('\r'))
            {
                Console.WriteLine(strParagraph);
            }
            foreach (Word.Hyperlink link in document.Hyperlinks)
            {
                Console.WriteLine("hyperlink: {0} -> {1}", link.TextToDisplay, link.Address);
            }
        }
    }
}
