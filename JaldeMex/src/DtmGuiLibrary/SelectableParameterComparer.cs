/*
 * Orders ListView items by the text of one sub-item column, so a list can be sorted on the column
 * set through CurrentColumn, with 0 as the default.
 */
using System.Collections;
using System.Windows.Forms;

namespace JaldeMex.DtmGuiLibrary
{
    public class SelectableParameterComparer : IComparer
    {
        private int currentColumn;

        public int CurrentColumn
        {
            get
            {
                return this.currentColumn;
            }
            set
            {
                this.currentColumn = value;
            }
        }

        public SelectableParameterComparer()
        {
            this.currentColumn = 0; //default sort column
        }

        /// <summary>
        /// Uses culture-aware string.Compare; the column must exist in both items.
        /// </summary>
        public int Compare(object x, object y)
        {
            ListViewItem listItemX = (ListViewItem)x;
            ListViewItem listItemY = (ListViewItem)y;

            return string.Compare(listItemX.SubItems[this.currentColumn].Text, listItemY.SubItems[this.currentColumn].Text);
        }
    }
}
