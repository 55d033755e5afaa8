/*
 * Extends ListView with sort-direction arrows in the column headers and optional gradient and
 * grid-line styles, applied by sending window messages through coredll.dll. The constructor builds
 * an 8×4 image list with a down arrow at index 0 and an up arrow at index 1. OnColumnClick clears
 * every header image, toggles the clicked column's entry in sortDirection and shows the matching
 * arrow through SetHeaderImage. OrderAsc lets callers read the stored direction for a column.
 * Nothing in this class reorders the items; it only keeps the direction and the header images.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace PDA_bralenex.Controls
{
    public class CListView : ListView
    {

        const int LVS_EX_GRADIENT = 0x20000000;
        const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
        const int LVM_GETEXTENDEDLISTVIEWSTYLE = 0x1037;
        const int LVS_EX_GRIDLINES = 0x0001;
        const uint HDM_FIRST = 0x1200;


        /// <summary>
        /// 0x1200 + 12 gives 0x120C, the message SetHeaderImage sends to the header window.
        /// </summary>
        const uint HDM_SETITEM = (HDM_FIRST + 12);

        const uint HDI_FORMAT = 0x0004;
        const uint HDI_TEXT = 0x0002;
        const uint HDI_BITMAP = 0x00000010;
        const uint HDI_IMAGE = 0x00000020;

        const int HDF_STRING = 0x4000;
        const int HDF_BITMAP = 0x2000;
        const int HDF_IMAGE = 0x0800;
        const int HDF_BITMAP_ON_RIGHT = 0x1000;

        /// <summary>
        /// Overload used for the extended-style messages, where both parameters and the result are
        /// plain integers.
        /// </summary>
        [DllImport("coredll.dll")]
        static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam,  int lParam);

        /// <summary>
        /// Mirrors the native header item structure field by field and is passed by reference to
        /// SendMessage, so field order and types must not change. SetHeaderImage fills in only
        /// mask, fmt, iImage and pszText; the other fields stay zero.
        /// </summary>
        private struct HDITEM
        {
            public uint mask;
            public int cxy;
            public IntPtr pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;

            public int lParam;
            public int iImage;
            public int iOrder;

            public uint type;
            public IntPtr pvFilter;
        }


        /// <summary>
        /// Overload that passes an HDITEM by reference, used for HDM_SETITEM.
        /// </summary>
        [DllImport("coredll.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, uint uMsg,
            IntPtr wParam, ref HDITEM lParam);

        /// <summary>
        /// Overload used for LVM_GETHEADER, whose result is the header window handle.
        /// </summary>
        [DllImport("coredll.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, uint uMsg,
          IntPtr wParam, IntPtr lParam);




        const uint LVM_FIRST = 0x1000;
        const uint LVM_GETHEADER = 0x101F;
        /// <summary>
        /// Stays null until the first column click, then grows to the column count at each click.
        /// </summary>
        private bool?[] sortDirection ;

        /// <summary>
        /// Returns the direction stored by clicks on this column: true after an odd number of
        /// clicks. Any failure is caught and yields false, whether no click has happened yet, the
        /// index is past the array, or the entry is null.
        /// </summary>
        public bool OrderAsc(int column)
        {
            bool asc = false;
            try{

            asc = (bool)sortDirection[column];
            }catch{}
            return asc;

        }
        public CListView()
        {


            sortDirection = null;

            
            // The down arrow goes in at index 0 and the up arrow at index 1; OnColumnClick depends
            // on these indexes.
            ImageList lst = new ImageList();
            lst.ImageSize = new Size(8, 4);
            this.SmallImageList = lst;

            
            // Painting these pixels in the control colour leaves untouched pixels that narrow from
            // all eight columns on row 0 to columns 3 and 4 on row 3.
            Bitmap downImage = new Bitmap(Properties.Resources.down);
            
            downImage.SetPixel(0, 3, SystemColors.Control);
            downImage.SetPixel(1, 3, SystemColors.Control);
            downImage.SetPixel(2, 3, SystemColors.Control);
            downImage.SetPixel(5, 3, SystemColors.Control);
            downImage.SetPixel(6, 3, SystemColors.Control);
            downImage.SetPixel(7, 3, SystemColors.Control);

            downImage.SetPixel(0, 2, SystemColors.Control);
            downImage.SetPixel(1, 2, SystemColors.Control);
            downImage.SetPixel(6, 2, SystemColors.Control);
            downImage.SetPixel(7, 2, SystemColors.Control);

            downImage.SetPixel(0, 1, SystemColors.Control);
            downImage.SetPixel(7, 1, SystemColors.Control);


            lst.Images.Add(downImage);

            // The same treatment mirrored vertically: the untouched pixels narrow from all eight
            // columns on row 3 to columns 3 and 4 on row 0.
            Bitmap upImage = new Bitmap(Properties.Resources.up);
            upImage.SetPixel(0, 0, SystemColors.Control);
            upImage.SetPixel(1, 0, SystemColors.Control);
            upImage.SetPixel(2, 0, SystemColors.Control);
            upImage.SetPixel(0, 1, SystemColors.Control);
            upImage.SetPixel(1, 1, SystemColors.Control);
            upImage.SetPixel(0, 2, SystemColors.Control);
            upImage.SetPixel(5, 0, SystemColors.Control);
            upImage.SetPixel(6, 0, SystemColors.Control);
            upImage.SetPixel(7, 0, SystemColors.Control);
            upImage.SetPixel(6, 1, SystemColors.Control);
            upImage.SetPixel(7, 1, SystemColors.Control);
            upImage.SetPixel(7, 2, SystemColors.Control);
            lst.Images.Add(upImage);
        }


        /// <summary>
        /// Assigning true or false calls SetGradient, which adds the gradient style bit.
        /// </summary>
        public bool Gradient
        {
            set
            {
                SetGradient(this);
            }
        }

        /// <summary>
        /// Assigning true or false calls SetGrid, which adds the grid-line style bit.
        /// </summary>
        public bool GridLines
        {
            set
            {
                SetGrid(this);
            }
        }



        /// <summary>
        /// Chooses where SetHeaderImage places the image. rigth adds HDF_BITMAP_ON_RIGHT to the
        /// format, and left leaves it out.
        /// </summary>
        public enum Position
        {
            left,
            rigth
        }

        /// <summary>
        /// Removes the arrow from one column by setting its image index to -1.
        /// </summary>
        public void ClearHeaderImage(int column)
        {
            this.SetHeaderImage(column, -1, Position.rigth);
        }

        override protected void OnColumnClick(ColumnClickEventArgs e)
        {
            // With no items the click is ignored. No ColumnClick handlers run and the arrows stay
            // as they are.
            if (this.Items.Count == 0)
            {
                return;
            }

            using (new DRARALOR.SFA.ModuloInfraestruturas.WaitCursor(true))
            {
                // ColumnClick handlers run inside this call, before the toggle below. OrderAsc
                // called from them therefore still returns the value left by the previous click.
                base.OnColumnClick(e);

                // Arrows are cleared from all columns so that afterwards only the clicked column
                // shows one.
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    this.SetHeaderImage(i, -1, Position.rigth);
                }

                // Array.Resize creates the array when it is null and keeps existing entries when
                // it grows. Columns added later get null entries without losing the stored
                // directions.
                if (this.sortDirection == null || this.sortDirection.Length < Columns.Count)
                    Array.Resize(ref this.sortDirection, Columns.Count);
                BeginUpdate();

                // A null or false entry becomes true and shows the up arrow (index 1). A true
                // entry becomes false and shows the down arrow (index 0).
                if (sortDirection[e.Column] == null || sortDirection[e.Column] == false)
                {
                    // Null is replaced with false because negating a null bool? yields null, which
                    // would leave the entry null after the toggle below.
                    this.sortDirection[e.Column] = false;
                    this.SetHeaderImage(e.Column, 1, Position.rigth);
                }
                else
                {
                    this.SetHeaderImage(e.Column, 0, Position.rigth);
                }

                this.sortDirection[e.Column] = !this.sortDirection[e.Column];
                EndUpdate();
            }
        }
        /// <summary>
        /// Reads the current extended styles and ORs in the gradient bit before writing them back.
        /// Styles already set, such as grid lines, stay on.
        /// </summary>
        private void SetGradient(ListView listView)
        {
            IntPtr hWnd = listView.Handle;
            int styles = SendMessage(hWnd, LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
            styles = styles | LVS_EX_GRADIENT;
            SendMessage(hWnd, LVM_SETEXTENDEDLISTVIEWSTYLE, 0, styles);
            listView.Refresh();
        }

        /// <summary>
        /// Uses the same read, OR and write pattern as SetGradient, adding the grid-line bit.
        /// </summary>
        private void SetGrid(ListView listView)
        {
            IntPtr hWnd = listView.Handle;
            int styles = SendMessage(hWnd, LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
            styles = styles | LVS_EX_GRIDLINES;
            SendMessage(hWnd, LVM_SETEXTENDEDLISTVIEWSTYLE, 0, styles);
            listView.Refresh();
        }

        public void ClearHeaderImages()
        {
            for (int i = 0; i < this.Columns.Count; i++)
            {
                this.SetHeaderImage(i, -1, Position.rigth);
            }
        }

        /// <summary>
        /// Gets the header window from the list view, then rewrites the column's header item with
        /// its text, format and image index in one HDM_SETITEM message. It throws when the header
        /// handle is zero.
        /// </summary>
        public void SetHeaderImage(int columnIndex, int imageIndex, Position pos)
        {
            IntPtr hWndHeader = SendMessage(this.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
            if (hWndHeader == IntPtr.Zero)
            {
                throw new Exception("Handle of header does not exist.");
            }

            HDITEM lpItem = new HDITEM();

            // HDI_TEXT is in the mask, so the text is sent every time. It is copied from
            // Columns[columnIndex], which throws for an index out of range.
            lpItem.mask = HDI_FORMAT | HDI_TEXT | HDI_IMAGE;
            lpItem.fmt = HDF_STRING | HDF_IMAGE | (pos == Position.rigth ? HDF_BITMAP_ON_RIGHT : 0);
            lpItem.iImage = imageIndex;
            // The BSTR pointer addresses the string's Unicode characters, so it can serve as the
            // text pointer. It is freed right after SendMessage, which returns only once the
            // header has handled the message.
            lpItem.pszText = System.Runtime.InteropServices.Marshal.StringToBSTR(this.Columns[columnIndex].Text);

            SendMessage(hWndHeader, HDM_SETITEM, (IntPtr)columnIndex, ref lpItem);
            System.Runtime.InteropServices.Marshal.FreeBSTR(lpItem.pszText);

        }
    }
}
