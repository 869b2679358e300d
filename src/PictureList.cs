/*
 * Shows images as a centered grid of 100-pixel cells and lets a click pick one, which gets a blue
 * outline. The layout lives in shared fields (rows, imgLeft, imgTop) that the Columns setter works
 * out from the image count and the control size. OnPaint assigns Columns again first, so the
 * layout follows resizes, and OnMouseDown reads the same fields to turn a click into an index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    internal class PictureList : Control
    {
        List<Image> listImage = new List<Image>();
        int columns = 4;
        /// <summary>
        /// rows, imgLeft and imgTop are valid only after the Columns setter runs; before that rows
        /// is 0, so clicks select nothing.
        /// </summary>
        int rows=0;
        int imgWidth = 100;
        int imgHeight = 100;
        int imgLeft = 0;
        int imgTop = 0;
        int selectedIndex = -1;       
        System.ComponentModel.IContainer components = null;
        public PictureList(Image[] image)
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // The field already holds an empty list, so this check always passes and the array is
            // copied.
            if (listImage != null)
            {
                listImage.Clear();
                listImage = new List<Image>(image);
            }
        }
        public PictureList()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
        [Description("图片列表")]
        [Category("Custom")]
        public Image[] Images
        {
            get
            {
                return listImage.ToArray();              
            }
            set
            {
                if (listImage != null)
                {
                    listImage.Clear();
                    // Copies the array into a new list. A null value makes the List constructor
                    // throw ArgumentNullException. A selection past the new end is dropped.
                    listImage = new List<Image>(value);
                    if (selectedIndex >= listImage.Count) selectedIndex = -1;
                    this.Invalidate();
                }
            }
        }

        [Description("图片列表的列数")]
        [Category("Custom")]
        public int Columns
        {
            get
            {
                return columns;
            }
            set
            {
                // No repaint is requested here; the new layout shows on the next paint.
                columns = value;
                // Ten images in 4 columns give 2 rows, plus 1 for the remainder, so 3. On a 500 by
                // 400 control imgLeft is (500-400)/2 = 50 and imgTop is (400-300)/2 = 50. A grid
                // larger than the control gives negative offsets, and 0 columns throws
                // DivideByZeroException.
                rows = listImage.Count / columns;
                if (listImage.Count % columns != 0) rows++;
                imgLeft = (this.Width - imgWidth * columns) / 2;
                imgTop = (this.Height - imgHeight * rows) / 2;
                
            }
        }

        [Description("当前选择序号")]
        [Category("Custom")]
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                // Any value is stored without a range check, and an index at or past the image
                // count makes SelectedImage throw. The event, sent with null EventArgs, fires only
                // when the value changes.
                if (selectedIndex != value)
                {
                    selectedIndex = value;
                    Invalidate();
                    if (SelectedIndexChanged != null)
                    {
                        SelectedIndexChanged(this, null);
                    }
                }
            }
        }

        [Description("当前选择图片")]
        [Category("Custom")]
        public Image SelectedImage
        {
            get
            {
                return selectedIndex < 0 ? null : listImage[selectedIndex];
            }
        }

        [Description("选择项序号改变后发生")]
        [Category("Custom")]
        public event EventHandler SelectedIndexChanged;
        private void DeleteRes()
        {
            listImage.Clear();         
        }
        protected  override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The 110-pixel hit box is larger than the 100-pixel cell step, so it reaches 10
            // pixels into the right and lower neighbors; where boxes overlap, the later cell in
            // row-major order wins.
            Rectangle rectImg = new Rectangle(0, 0, 110, 110);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++) 
                {
                    rectImg.X = j * imgWidth + imgLeft;
                    rectImg.Y = i * imgHeight + imgTop;

                    // A click outside every cell, or on an empty cell of the last row, keeps the
                    // previous index.
                    if (rectImg.Contains(PointToClient(MousePosition)) && i * columns + j < listImage.Count) { selectedIndex = i * columns + j; }
                }
            }

            // The field was set directly, so the event fires on every click, even when nothing was
            // hit or the index is unchanged.
            Invalidate();
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, null);

        }
        protected  override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        void DrawSelectedBorder(Graphics g,int index)
        {
            if (index<0) return;
            Rectangle rectImg = new Rectangle(0, 0, imgWidth, imgHeight);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    rectImg.X = j * imgWidth + imgLeft;
                    rectImg.Y = i * imgHeight + imgTop;
                    if (selectedIndex == i * columns + j)
                    {
                        // The 5-pixel pen is centered on the cell edge, so the outline reaches
                        // about 2 pixels into the neighboring cells.
                        using (Pen pen = new Pen(Color.Blue, 5)) g.DrawRectangle(pen, rectImg);
                    }
                    
                }
            }         
        }
        protected  override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (listImage.Count <= 0) return;
            // Every paint recomputes rows and offsets from the current columns, size and image
            // count.
            Columns = columns;
            // Cells and then the selection border are drawn into an off-screen bitmap the size of
            // the control, which is copied to the screen in one call.
            Bitmap bg = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bg);
            int k = 0;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    // Ends the partly filled last row; break leaves only the inner loop, but the
                    // outer loop is already on its last row.
                    if (k >= listImage.Count) { break; }
                    g.DrawImage(listImage[k++], imgLeft + j * imgWidth, imgTop + i * imgHeight,
                    imgWidth, imgHeight);
                }               
            }
            DrawSelectedBorder(g, selectedIndex);
            e.Graphics.DrawImage(bg, this.ClientRectangle);
            bg.Dispose();
            g.Dispose();
        }
        protected  override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Only the list is cleared; the images themselves are not disposed here.
                DeleteRes();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
