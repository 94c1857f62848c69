/*
 * Sorts search result rows of a ListView by comparing the text in one column, chosen through
 * CurrentColumn, which starts at the first column.
 */
using System.Collections;
using System.Windows.Forms;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Class for sorting columns in search results
    /// </summary>
    public class SearchParameterComparer : IComparer
    {
        int currentColumn;

        public int CurrentColumn
        {
            get { return currentColumn; }
            set { currentColumn = value; }
        }

        public SearchParameterComparer()
        {
            currentColumn = 0;
        }

        /// <summary>
        /// Compares the subitem text with culture-sensitive string.Compare; both arguments must be
        /// ListViewItems that have a subitem at currentColumn, or the cast or index throws.
        /// </summary>
        public int Compare(object x, object y)
        {
            ListViewItem item1 = (ListViewItem)x;
            ListViewItem item2 = (ListViewItem)y;

            return string.Compare(item1.SubItems[currentColumn].Text, item2.SubItems[currentColumn].Text);
        }
    }
}
