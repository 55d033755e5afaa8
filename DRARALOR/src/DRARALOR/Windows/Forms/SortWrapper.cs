/*
 * Pairs a ListView item with a column index so that a comparer can sort rows by that column's
 * text. On its first comparison, SortComparer guesses the column's type by trying decimal, then a
 * pt-PT date, then plain text, and stores the choice in lastSortType. Every later comparison by
 * the same instance uses that choice, so sorting a different column needs a new instance for the
 * type to be guessed again. Descending order comes from negating each result.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace DRARALOR.Windows.Forms{
    public class SortWrapper
    {
        internal ListViewItem sortItem;
        internal int sortColumn;

        public SortWrapper(ListViewItem Item, int iColumn)
        {
            sortItem = Item;
            sortColumn = iColumn;
        }

        public string Text
        {
            get
            {
                return sortItem.SubItems[sortColumn].Text;
            }
        }

        public class SortComparer : IComparer
        {
            /// <summary>
            /// DBNull means the type is not yet decided. Any other value fixes which comparison
            /// Compare uses.
            /// </summary>
            TypeCode lastSortType;
            bool ascending;

            public SortComparer(bool asc)
            {
                ascending = asc;
                lastSortType = TypeCode.DBNull;
            }

            int compareDateTime(string s1, string s2)
            {
                // Dates are parsed with pt-PT conventions, day before month, whatever the thread's
                // culture is.
                IFormatProvider formatProvider = new System.Globalization.CultureInfo("pt-PT", true);
                DateTime d1 = DateTime.Parse(s1, formatProvider,System.Globalization.DateTimeStyles.None);
                DateTime d2 = DateTime.Parse(s2, formatProvider,System.Globalization.DateTimeStyles.None);
                return d1.CompareTo(d2) * (ascending ? 1 : -1);
            }

            decimal ParseDecimal(string s)
            {
                // Once the column is known to be decimal, text that fails to parse counts as zero
                // instead of throwing; the first comparison throws so another type is tried.
                decimal d = new decimal(0);
                try
                {
                    d = decimal.Parse(s);
                }
                catch { if (lastSortType == TypeCode.DBNull) throw; }
                return d;
            }
            int compareDecimal(string d1, string d2)
            {
                // A trailing euro sign is removed together with the character before it, so "5 €"
                // becomes "5". decimal.Parse then reads the result with the current culture.
                string s1 = d1.EndsWith("€") ? d1.Remove(d1.Length-2,2) : d1;
                string s2 = d2.EndsWith("€") ? d2.Remove(d2.Length-2,2) : d2;
                decimal dec1 = ParseDecimal(s1);
                decimal dec2 = ParseDecimal(s2);
                return dec1.CompareTo(dec2) * (ascending ? 1 : -1);
            }
            
            public int Compare(Object x, Object y)
            {
                SortWrapper swX = (SortWrapper)x;
                SortWrapper swY = (SortWrapper)y;
                string X1 = swX.sortItem.SubItems[swX.sortColumn].Text;
                string Y1 = swY.sortItem.SubItems[swY.sortColumn].Text;

                // The decimal type is kept only if both texts parse, because ParseDecimal rethrows
                // while the type is undecided. For example, "10" and "9" compare as numbers and
                // put 10 after 9 in ascending order, whereas a text comparison would put "10"
                // first.
                if (lastSortType == TypeCode.DBNull)
                {
                    try
                    {
                        int res = compareDecimal(X1, Y1);
                        lastSortType = TypeCode.Decimal;
                        return res;
                    }
                    catch
                    {
                        try
                        {
                            // The type is set before parsing; if the date parse fails, the inner
                            // catch overwrites it with String.
                            lastSortType = TypeCode.DateTime;
                            return compareDateTime(X1, Y1);
                        }
                        catch
                        {
                            lastSortType = TypeCode.String;
                            return X1.CompareTo(Y1) * (ascending ? 1 : -1);
                        }
                    }
                }
                else switch (lastSortType)
                    {
                    // Once the type is fixed, later pairs are not checked again.
                    case TypeCode.DateTime:
                        return compareDateTime(X1, Y1);
                    case TypeCode.Decimal:
                        return compareDecimal(X1, Y1);
                    default:
                        return X1.CompareTo(Y1)*(ascending?1:-1);
                }
            }
        }
    }
}
