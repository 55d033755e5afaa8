/*
 * Supports column sorting of a ListView: SortWrapper pairs an item with the column index to sort
 * on, and SortComparer orders wrappers by that column's text. On its first comparison the comparer
 * guesses the column type, trying decimal, then date, then plain text. It keeps that choice for
 * all later comparisons, so one comparer instance serves one sort.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

 
namespace PDA_bralenex.Controls
{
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
			get { return sortItem.SubItems[sortColumn].Text; }
		}
	 
		/// <summary>
		/// Nested Comparer class for comparing items
		/// </summary>
		public class SortComparer : System.Collections.IComparer
		{
			/// <summary>
			/// DBNull marks that no type has been chosen yet; the first call to Compare replaces
			/// it.
			/// </summary>
			private System.TypeCode lastSortType;
			
			private bool ascending;

			public SortComparer(bool asc)
			{
				ascending = asc;
				lastSortType = System.TypeCode.DBNull;
			}

			private int compareDateTime(string s1, string s2)
			{
				System.IFormatProvider format = new System.Globalization.CultureInfo("pt-PT", true);
				DateTime d = DateTime.Parse(s1, format, System.Globalization.DateTimeStyles.None);
				DateTime d1 = DateTime.Parse(s2, format, System.Globalization.DateTimeStyles.None);
				return d.CompareTo(d1) * (ascending ? 1 : -1);

			}

			/// <summary>
			/// Once decimal is settled, unparseable text counts as 0, so an empty cell sorts with
			/// the zeros; during the first comparison the failure is rethrown so Compare can fall
			/// back to another type.
			/// </summary>
			private decimal ParseDecimal(string s)
			{
				decimal d = new decimal(0);
				try
				{
					d = decimal.Parse(s);
				}
				catch
				{
					// The first comparison throws, so another type is tried.
					if (lastSortType == System.TypeCode.DBNull) throw;
				}
				return d;
			}

			private int compareDecimal(string d1, string d2)
			{
				// A trailing euro sign is removed together with the character before it, so "12,50
				// €" becomes "12,50".
				string s1 = (d1.EndsWith("€")) ?d1.Remove(d1.Length - 2, 2) : d1;
				string s2 = (d2.EndsWith("€")) ? d2.Remove(d2.Length - 2, 2): d2;

				decimal dec1 = ParseDecimal(s1);
				decimal dec2 = ParseDecimal(s2);
				return dec1.CompareTo(dec2) * (ascending ? 1 : -1);
			}

			// Compare the items in the selected column. If that is Decimal
			// or Date, do the comparison that way. Otherwise,
			// do a string comparison.
			public int Compare(object x, object y)
			{
				SortWrapper itemx = (SortWrapper)x;
				SortWrapper itemy = (SortWrapper)y;
 
				string textx = itemx.sortItem.SubItems[itemx.sortColumn].Text;
				string texty = itemy.sortItem.SubItems[itemy.sortColumn].Text;

				if (lastSortType == System.TypeCode.DBNull)
				{

					try
					{
						int res = compareDecimal(textx, texty);
						lastSortType = System.TypeCode.Decimal;
						return res;
					}
					catch
					{
						try
						{
							// Try Date
							lastSortType = System.TypeCode.DateTime;
							return compareDateTime(textx, texty);
						}
						catch
						{
							// All else fails - use string comparison
							lastSortType
								= System.TypeCode.String;
							return textx.CompareTo(texty) *
								(ascending ? 1 : -1);
						}
					} //end try 
				}
				else
				{
					// Once a type is chosen, a date parse failure propagates out of Compare
					// instead of falling back.
					switch (lastSortType)
					{
						case System.TypeCode.DateTime:
							return compareDateTime(textx, texty);
						case System.TypeCode.Decimal:
							return compareDecimal(textx, texty);
						default:
							return textx.CompareTo(texty) * (ascending ? 1 : -1);
					}
				}

			}
		}
	}
}
