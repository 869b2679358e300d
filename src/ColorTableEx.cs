/*
 * Shows a grid of square color cells, Columns wide and Width / Columns pixels each, filled row by
 * row from a fixed 128-color palette followed by colors added through SelectedColor. Clicking a
 * cell selects it and raises SelectedIndexChanged; SelectedColor and ColorExist select from code
 * without the event. When the rows that fit the control's height are full, adding a color drops
 * the oldest added one, never a palette entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 颜色表：按Columns列排列的颜色格子，固定调色板之后是新加入的颜色；
    /// 格子放满后，最早加入的颜色被替换
    /// </summary>
    internal class ColorTableEx : Control
    {
        private List<Color> colors = new List<Color>();
        /// <summary>
        /// First index after the palette; entries below it are never removed.
        /// </summary>
        private int paletteCount;
        private int columns = 16;
        private int selectedIndex = -1;
        private System.ComponentModel.IContainer components = null;

        public ColorTableEx()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            //固定调色板：一行16级灰度，七行16种色相由暗到亮
            for (int i = 0; i < 16; i++)
                colors.Add(Color.FromArgb(i * 17, i * 17, i * 17));
            // The gray row above steps by 17 so it ends at 255; each hue row uses full saturation,
            // lightness 0.2 to 0.8, and 16 hues 22.5 degrees apart.
            HSLColor hsl = new HSLColor();
            hsl.Saturation = 1;
            for (int row = 2; row <= 8; row++)
            {
                hsl.Lightness = row / 10.0;
                for (int i = 0; i < 16; i++)
                {
                    hsl.Hue = i * 22.5;
                    colors.Add(hsl.Color);
                }
            }
            // 16 grays plus 7 rows of 16 gives 128.
            paletteCount = colors.Count;
        }

        [Category("Custom")]
        [Description("用户点击颜色格子后发生")]
        public event EventHandler SelectedIndexChanged;

        [Category("Custom")]
        [Description("颜色表的列数")]
        public int Columns
        {
            get { return columns; }
            set
            {
                columns = value;
                Invalidate();
            }
        }

        [Category("Custom")]
        [Description("设置或获取选中的颜色，没有选中时为Color.Empty；设置表中没有的颜色时加入该颜色，代码设置不引发事件")]
        public Color SelectedColor
        {
            get { return selectedIndex < 0 ? Color.Empty : colors[selectedIndex]; }
            set
            {
                // Matched by ARGB value, so a named color and an equal unnamed one count as the
                // same.
                selectedIndex = IndexOf(value);
                if (selectedIndex < 0)
                {
                    // Example: Width 320, 16 columns gives 20-pixel cells; Height 200 gives 10
                    // rows, capacity 160, room for 32 added colors; the 33rd removes the one at
                    // index 128. If capacity is below the palette size, the list just grows.
                    int capacity = columns * Math.Max(1, Height / CellSize);
                    if (colors.Count >= capacity && colors.Count > paletteCount)
                        colors.RemoveAt(paletteCount);
                    colors.Add(value);
                    selectedIndex = colors.Count - 1;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 颜色表中是否有该颜色(按ARGB值比较)；有的话选中它，不引发事件
        /// </summary>
        public bool ColorExist(Color color)
        {
            int index = IndexOf(color);
            if (index >= 0)
            {
                selectedIndex = index;
                Invalidate();
            }
            return index >= 0;
        }

        private int IndexOf(Color color)
        {
            return colors.FindIndex(c => c.ToArgb() == color.ToArgb());
        }

        private int CellSize
        {
            // At least 1 pixel, so division by the cell size is safe.
            get { return Math.Max(1, Width / columns); }
        }

        private Rectangle CellRectangle(int index)
        {
            int cell = CellSize;
            // Each cell is drawn one pixel smaller, leaving a gap; example: index 17 with 16
            // columns and 20-pixel cells is at (20, 20), 19 by 19.
            return new Rectangle(index % columns * cell, index / columns * cell, cell - 1, cell - 1);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Clicks right of the last full column are dropped; otherwise X / CellSize would reach
            // into the next row's index.
            if (e.Button != MouseButtons.Left || e.X >= columns * CellSize)
                return;
            // Example: 20-pixel cells, click at (45, 25) gives 1 * 16 + 2 = 18.
            int index = e.Y / CellSize * columns + e.X / CellSize;
            // Clicks on empty cells past the last color are ignored.
            if (index < 0 || index >= colors.Count)
                return;
            selectedIndex = index;
            Invalidate();
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < colors.Count; i++)
            {
                using (SolidBrush brush = new SolidBrush(colors[i]))
                {
                    e.Graphics.FillRectangle(brush, CellRectangle(i));
                }
            }
            //选中的格子加框
            if (selectedIndex >= 0)
            {
                Rectangle r = CellRectangle(selectedIndex);
                // The black frame sits one pixel outside the white one, inside the gap between
                // cells.
                e.Graphics.DrawRectangle(Pens.Black, r.X - 1, r.Y - 1, r.Width + 1, r.Height + 1);
                e.Graphics.DrawRectangle(Pens.White, r);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
