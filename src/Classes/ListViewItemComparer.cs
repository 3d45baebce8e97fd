using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;

namespace FileConverter.Classes
{
    /// <summary>
    /// Description of ListViewItemComparer.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        #region Constructor

        /// <summary>
        /// Column of the listview to sort by.
        /// </summary>
        private int ColumnToSort;

        /// <summary>
        /// Order in which to sort the listview.
        /// </summary>
        private SortOrder OrderOfSort;

        /// <summary>
        /// CaseInsensitiveComparer to perform comparisions
        /// </summary>
        private CaseInsensitiveComparer ObjectCompare;

        /// <summary>
        /// constructor of ListViewItemComparer class.
        /// </summary>
        public ListViewItemComparer()
        {
            try
            {
                // With SortOrder.None, Compare returns 0 for every pair, so the list order is left
                // undefined.
                OrderOfSort = SortOrder.None;
                // String comparisons ignore case using the current culture's rules.
                ObjectCompare = new CaseInsensitiveComparer(CultureInfo.CurrentCulture);
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "ListViewItemComparer", exceptionFileConverter.StackTrace);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Compare methods for sorting listview items.
        /// </summary>
        /// <param name="x">Item one.</param>
        /// <param name="y">Item two.</param>
        ///  <returns>Returns the position of x and y.</returns>
        public int Compare(object x, object y)
        {
            int comparisonResult = 0;
            //Cast x and y objects as ListViewItems
            ListViewItem oListItem1;
            ListViewItem oListItem2;
            try
            {
                // If either item is null, the pair compares as equal.
                if ((x != null) && (y != null))
                {
                    oListItem1 = (ListViewItem)x;
                    oListItem2 = (ListViewItem)y;

                    try
                    {
						// Column 2 is compared as a number using the first space-separated token.
						// For example, "900 KB" sorts before "1024 KB", which would not happen
						// with text comparison.
						if (ColumnToSort == 2)
                        {
                            long firstValue = Convert.ToInt64(oListItem1.SubItems[ColumnToSort].Text.Split(new char[] { ' ' })[0], System.Threading.Thread.CurrentThread.CurrentCulture);
                            long secondValue = Convert.ToInt64(oListItem2.SubItems[ColumnToSort].Text.Split(new char[] { ' ' })[0], System.Threading.Thread.CurrentThread.CurrentCulture);
                            comparisonResult = ObjectCompare.Compare(firstValue, secondValue);
						}
                        else
                        {
                            comparisonResult = ObjectCompare.Compare(oListItem1.SubItems[ColumnToSort].Text, oListItem2.SubItems[ColumnToSort].Text);
                        }
                    }
                    catch (FormatException)
                    {
                        // Reached only when column 2's first token is not an integer. The whole
                        // cell is then parsed as a date using the current culture. A cell that is
                        // not a date throws FormatException, which is not caught here.
                        DateTime firstDate = DateTime.Parse(oListItem1.SubItems[ColumnToSort].Text, CultureInfo.CurrentCulture);
                        DateTime secondDate = DateTime.Parse(oListItem2.SubItems[ColumnToSort].Text, CultureInfo.CurrentCulture);
                        comparisonResult = DateTime.Compare(firstDate, secondDate);
                    }                    

                    if (OrderOfSort == SortOrder.Ascending)
                    {
                        return comparisonResult;
                    }
 
                    if (OrderOfSort == SortOrder.Descending)
                    {
                        // Descending order negates the ascending result instead of swapping the
                        // operands.
                        return -comparisonResult;
                    }

                    return 0;
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "Compare", exceptionFileConverter.StackTrace);
            }

            return comparisonResult;
        }

        /// <summary>
        /// Gets or sets value of column to sort the listview items.
        /// </summary>
        public int SortColumn
        {
            get
            {
                return ColumnToSort;
            }

            set
            {
                // The value must be a valid subitem index for every item, or Compare throws
                // ArgumentOutOfRangeException.
                ColumnToSort = value;
            }
        }
        
        /// <summary>
        /// Gets or Sets value of column which sorted last in listview.
        /// </summary>
        public SortOrder Order
        {
            get
            {
                return OrderOfSort;
            }

            set
            {
                OrderOfSort = value;
            }
        }
        #endregion
    }
}
