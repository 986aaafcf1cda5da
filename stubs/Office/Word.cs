// Stand-in for Microsoft.Office.Interop.Word: a document that holds its text, one selection and
// the hyperlinks added to it. Paragraphs end with "\r", as in Word.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }

    public class Document
    {
        internal string m_strText;

        public Document(string text)
        {
            m_strText = text;
            Application = new Application(new Selection(this));
            Hyperlinks = new Hyperlinks(this);
        }

        public Application Application { get; private set; }
        public Hyperlinks Hyperlinks { get; private set; }
        public Range Content { get { return new Range(this, 0, m_strText.Length); } }

        /// <summary>
        /// Puts strText in place of [iStart, iEnd), moves the selection past it and returns its range.
        /// </summary>
        internal Range Replace(int iStart, int iEnd, string strText)
        {
            m_strText = m_strText.Substring(0, iStart) + strText + m_strText.Substring(iEnd);
            Application.Selection.Start = Application.Selection.End = iStart + strText.Length;
            return new Range(this, iStart, iStart + strText.Length);
        }
    }

    public class Application
    {
        internal Application(Selection selection)
        {
            Selection = selection;
        }

        public Selection Selection { get; private set; }
    }

    public class Range
    {
        private readonly Document m_doc;

        internal Range(Document doc, int start, int end)
        {
            m_doc = doc;
            Start = start;
            End = end;
        }

        public int Start { get; private set; }
        public int End { get; private set; }
        public string Text { get { return m_doc.m_strText.Substring(Start, End - Start); } }
    }

    public class Selection
    {
        private readonly Document m_doc;

        internal Selection(Document doc)
        {
            m_doc = doc;
        }

        public int Start { get; set; }
        public int End { get; set; }
        public Range Range { get { return new Range(m_doc, Start, End); } }

        public void Collapse(ref object Direction)
        {
            if ((WdCollapseDirection)Direction == WdCollapseDirection.wdCollapseStart)
            {
                End = Start;
            }
            else
            {
                Start = End;
            }
        }

        public void TypeText(string Text)
        {
            m_doc.Replace(Start, End, Text);
        }

        public void TypeParagraph()
        {
            TypeText("\r");
        }
    }

    public class Hyperlink
    {
        internal Hyperlink(string address, string textToDisplay)
        {
            Address = address;
            TextToDisplay = textToDisplay;
        }

        public string Address { get; private set; }
        public string TextToDisplay { get; private set; }
    }

    public class Hyperlinks : IEnumerable<Hyperlink>
    {
        private readonly Document m_doc;
        private readonly List<Hyperlink> m_lstLinks = new List<Hyperlink>();

        internal Hyperlinks(Document doc)
        {
            m_doc = doc;
        }

        /// <summary>
        /// Writes the display text (else the address) over the anchor and records the link.
        /// </summary>
        public Hyperlink Add(object Anchor, ref object Address, ref object SubAddress, ref object ScreenTip, ref object TextToDisplay, ref object Target)
        {
            Range anchor = (Range)Anchor;
            // Without TextToDisplay this stub writes the address over the anchor even when the
            // anchor already holds text, whereas Word keeps the anchor's own text as the link's
            // display text and shows the address only for an empty anchor.
            string strText = (TextToDisplay as string) ?? (string)Address;
            m_doc.Replace(anchor.Start, anchor.End, strText);
            var link = new Hyperlink((string)Address, strText);
            m_lstLinks.Add(link);
            return link;
        }

        public IEnumerator<Hyperlink> GetEnumerator()
        {
            return m_lstLinks.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
