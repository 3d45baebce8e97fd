/*
 * Exercises helpers without opening a window: Auditing.GrowArrayObject, Auditing.GetFileExtension
 * and the ListViewItemComparer that sorts the file list by column. Row builds a four-column list
 * view row whose third column, the one that SortColumn 2 compares, holds the given text.
 */
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using BrimerelFisher.Foundation.FConvert;
using FileConverter.Classes;
using Xunit;

namespace FileConverter.Tests
{
    /// <summary>The rules that the jobs rest on, outside any window.</summary>
    public class RulesTests
    {
        [Fact]
        public void GrowArrayObjectKeepsIndicesAndNeverShrinks()
        {
            var a = new FConvertRecord();
            var b = new FConvertRecord();
            FConvertRecord[] records = { a, b };

            // Growing to 4 keeps a and b at their indices and pads the rest with null.
            FConvertRecord[] grown = Auditing.GrowArrayObject(records, 4);

            Assert.Equal(new[] { a, b, null, null }, grown);
            // A size below the current length returns the same array instance, and a null array
            // gives null.
            Assert.Same(records, Auditing.GrowArrayObject(records, 1));
            Assert.Null(Auditing.GrowArrayObject(null, 3));
        }

        [Fact]
        public void GetFileExtensionTakesTheExtensionWithoutDotsOrSpaces()
        {
            // The result is the text after the dot, with no dot and no trailing space. Text
            // without a dot gives an empty string.
            Assert.Equal("raw", Auditing.GetFileExtension("Xcalibur Raw File *.raw"));
            Assert.Equal("cdf", Auditing.GetFileExtension("run.cdf "));
            Assert.Equal(string.Empty, Auditing.GetFileExtension("no extension"));
        }

        private static ListViewItem Row(string size)
        {
            return new ListViewItem(new[] { "name", "type", size, "date" });
        }

        [Fact]
        public void ComparerSortsTheSizeColumnByNumberAndInTheOrderGiven()
        {
            var comparer = new ListViewItemComparer { SortColumn = 2, Order = SortOrder.Ascending };
            // 900 and 1024 compare as numbers here; compared as text, "1024 KB" would sort before
            // "900 KB".
            Assert.True(comparer.Compare(Row("900 KB"), Row("1024 KB")) < 0);

            comparer.Order = SortOrder.Descending;
            Assert.True(comparer.Compare(Row("900 KB"), Row("1024 KB")) > 0);

            comparer.Order = SortOrder.None;
            // With SortOrder.None, every comparison returns 0.
            Assert.Equal(0, comparer.Compare(Row("900 KB"), Row("1024 KB")));
        }

        [Fact]
        public void ComparerFallsBackToDatesWhereTheSizeColumnIsNoNumber()
        {
            // Both strings are in the current culture's format, the same format the date column
            // uses. They are not numbers, so the comparer orders them as dates.
            string earlier = new System.DateTime(2020, 5, 1, 10, 0, 0).ToString(CultureInfo.CurrentCulture);
            string later = new System.DateTime(2021, 1, 2, 9, 0, 0).ToString(CultureInfo.CurrentCulture);
            IComparer comparer = new ListViewItemComparer { SortColumn = 2, Order = SortOrder.Ascending };

            Assert.True(comparer.Compare(Row(earlier), Row(later)) < 0);
            Assert.True(comparer.Compare(Row(later), Row(earlier)) > 0);
        }
    }
}
