/*
 * Converts data rows, given as string arrays or DataRows, into five-column ListView items and
 * back. Columns 3, 6, 7 and 8 fill the visible columns after an empty first one, and column 9
 * picks the colour scheme. The source row is kept in Tag so the FromListViewItem methods can
 * recover it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace PDA_bralenex.Torratec
{
	public class Mapper
	{
		public static ListViewItem ToListViewItem(string[] row)
		{
			ListViewItem LVItem;
			string[] array = new string[] { 
					string.Empty, 
					row[3].ToString(), 
					row[6].ToString(),
					row[7].ToString(),
					row[8].ToString()
			};

			LVItem = new ListViewItem(array);
            // "0" gives a white background with base-colour text; any other value swaps the two
            // colours.
            if (row[9].Equals("0"))
            {
                
                LVItem.BackColor = Color.White;
                LVItem.ForeColor = Dados.COR_BASE;

            }
            else
            {
                LVItem.BackColor = Dados.COR_BASE;
                LVItem.ForeColor = Color.White;

            }
        		
			LVItem.Tag = row;
			return LVItem;

		}
		/// <summary>
		/// Column 8 must hold a decimal, shown in the current culture's currency format, and the
		/// zero marker in column 9 is "0%" rather than "0".
		/// </summary>
		public static ListViewItem ToListViewItem(DataRow row)
		{
			ListViewItem LVItem;
			string[] array = new string[] { 
					string.Empty, 
					row[3].ToString(), 
					row[6].ToString(),
					row[7].ToString(),
					((decimal)row[8]).ToString("C")

			};

			LVItem = new ListViewItem(array);
			if ((row[9] as string).Equals("0%"))
			{
				LVItem.BackColor = Color.White;
				LVItem.ForeColor = Dados.COR_BASE;

			}
			else
			{
				LVItem.BackColor = Dados.COR_BASE;
				LVItem.ForeColor = Color.White;

			}
			LVItem.Tag = row;
			return LVItem;
		}
		/// <summary>
		/// Returns null for items built from a string array, because as yields null on a type
		/// mismatch.
		/// </summary>
		public static DataRow FromListViewItem(ListViewItem lvi)
		{
			return (lvi.Tag as DataRow);
		}
		public static string[] FromListViewItemSA(ListViewItem lvi)
		{
			return (lvi.Tag as string[]);
		}
	}
}
