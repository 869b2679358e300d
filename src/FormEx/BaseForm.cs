/*
 * Turns a borderless Form into a window with its own title bar, border, icon, caption and close,
 * maximise and minimise picture buttons. InitMemberVariable sets the title bar height, button top
 * and button size before InitBaseForm builds the buttons with them. OnSizeChanged keeps the
 * buttons aligned to the right edge. Dragging is handed to the system move loop from OnMouseDown,
 * and edge resizing comes from WndProc answering the hit-test message. normalRect holds the bounds
 * to return to when a maximised form is restored, whether the toggle comes from the button or from
 * a double-click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Veltetec.oComponent.FormEx
{
    public class BaseForm : Form
    {

        private IContainer components;
        private PictureBoxEx pBoxClose, pBoxMax, pBoxMin;
        private int titleBarHeight,  pBoxTop;
        private Size pbSize;
        private bool showTitleBar, showTitleBarGap;
        /// <summary>
        /// Saved by pBoxMax_MouseClick just before maximising and written back on restore. The
        /// value taken in the constructor is used only if the form starts maximised.
        /// </summary>
        private Rectangle normalRect;    //窗体的原始大小

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseForm()
        {
            // Must run first, because the styles and bounds that follow depend on the fields and
            // the layout it sets up.
            InitBaseForm();
            //设置样式以支持透明色
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint |   ControlStyles.OptimizedDoubleBuffer, true);

            // Taken after InitBaseForm has set the 1024x768 client size and centred start
            // position, but before the form is shown.
            normalRect = new Rectangle(this.Location, this.Size);
        }

        [Category("Custom"), Description("设置或获取窗体的标题")]
        public override string Text 
        {
            get { return base.Text; }
            set { base.Text = value;  Invalidate(); }
        }

        [Category("Custom"), Description("设置或获取是否显示标题栏")]
        public bool ShowTitleBar
        {
            get { return this.showTitleBar; }
            set { showTitleBar = value; Invalidate(); }
        }

        [Category("Custom"), Description("设置或获取是否显示标题栏")]
        public bool ShowTitleBarGap
        {
            get { return this.showTitleBarGap;  }
            set { showTitleBarGap = value;  Invalidate(); }
        }

        /// <summary>
        /// With FormBorderStyle.None the client rectangle covers the whole window, so this is the
        /// full form area starting at (0,0).
        /// </summary>
        [Category("Custom"), Description("获取包含窗体边界的矩形区")]
        public Rectangle Rectangle
        {
            get { return this.ClientRectangle; }
        }

        [Category("Custom"), Description("获取窗体不包含边框的矩形区")]
        public Rectangle ClientFrameRectangle
        {
            // Steps inside the one-pixel border drawn by OnPaint. A 1024x768 form gives
            // (1,1,1023,767). The height is based on Height rather than the client height.
            get 
            {
                Rectangle rect = this.ClientRectangle;
                rect.X += 1;  rect.Y += 1;
                rect.Width -= 1;
                rect.Height = this.Height - 1;
                return  rect;
            }
        }

        [Category("Custom"), Description("获取客户区，不包含标题栏和边框")]
        public Rectangle ClientRectangleReal
        {
            // Area under the title bar: a 1024x768 form with the default 30-pixel bar gives
            // (1,30,1022,737). The gap line drawn by OnPaint lies on its top row.
            get
            {
                Rectangle rect = this.ClientRectangle;
                rect.X += 1; rect.Y = titleBarHeight;
                rect.Width -= 2;
                rect.Height = this.Height - 1 - titleBarHeight;
                return rect;
            }
        }

        [Category("Custom"), Description("获取标题栏矩形区")]
        public Rectangle TitleBarRectangle
        {
            // The strip inside the border above the gap line. Default values give
            // (1,1,Width-2,29).
            get
            {
                Rectangle rectTB = this.ClientRectangle;
                rectTB.X += 1;  rectTB.Y += 1;
                rectTB.Width-=2;
                rectTB.Height = titleBarHeight - 1;
                return rectTB;
            }
        }
        
        /// <summary>
        /// 初始化成员变量
        /// </summary>
        private void InitMemberVariable()
        {
            components = null;
            titleBarHeight = 30;
            pBoxTop = 2;
            // Buttons are square and fill the bar minus a margin above and below: 30 - 2*2 = 26,
            // so each button is 26x26 at y = 2.
            pbSize = new Size(titleBarHeight - pBoxTop*2, titleBarHeight - pBoxTop * 2);
            showTitleBar = true;
            showTitleBarGap = true;
        }

        /// <summary>
        /// 初始化BaseForm，设置窗体初始大小及位置，构造3个PictureBoxEx控件，添加到当前窗体
        /// </summary>
        private void InitBaseForm()
        {
            // Creates the container before InitMemberVariable, which resets the field to null. As
            // a result, Dispose skips its body unless a subclass assigns components again.
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));

            InitMemberVariable();

            pBoxClose = new PictureBoxEx();
            pBoxMin = new PictureBoxEx();
            pBoxMax = new PictureBoxEx();
            ((System.ComponentModel.ISupportInitialize)(pBoxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pBoxMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pBoxMin)).BeginInit();
            this.SuspendLayout();
            // The three buttons share one size, a transparent back colour and zoomed images. Their
            // positions are set later by OnSizeChanged.
            pBoxClose.Size = pBoxMax.Size = pBoxMin.Size = pbSize;
            pBoxClose.SizeMode = pBoxMax.SizeMode = pBoxMin.SizeMode = PictureBoxSizeMode.Zoom;
            pBoxClose.BackColor = pBoxMin.BackColor = pBoxMax.BackColor = Color.Transparent;
            pBoxClose.Image = Properties.Resources.userform_close;
            pBoxMin.Image = Properties.Resources.userform_min;
            pBoxMax.Image = Properties.Resources.userform_max;
            pBoxClose.MouseClick += delegate(object s, MouseEventArgs e) { this.Close(); };
            pBoxMin.MouseClick += delegate(object s, MouseEventArgs e) { this.WindowState = FormWindowState.Minimized; };
            pBoxMax.MouseClick += new MouseEventHandler(pBoxMax_MouseClick);
            this.Controls.Add(pBoxClose);
            this.Controls.Add(pBoxMax);
            this.Controls.Add(pBoxMin);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ControlBox = true;
            // Limiting the maximum size to the primary screen's working area keeps a maximised
            // window clear of the taskbar. A right double-click in OnMouseDown swaps this limit
            // for the full screen bounds.
            this.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
            this.MinimumSize = new Size(180, 100);
            this.ClientSize = new Size(1024, 768);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ForeColor = SystemColors.ControlText;
            this.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            ((System.ComponentModel.ISupportInitialize)(pBoxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pBoxMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pBoxMin)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 释放3个PictureBoxEx控件
        /// </summary>
        private void ReleaseRes()
        {
            if (pBoxClose != null)
            {
                pBoxClose.Dispose();
                pBoxClose = null;
            }

            if (pBoxMax != null)
            {
                pBoxMax.Dispose();
                pBoxMax = null;
            }

            if (pBoxMin != null)
            {
                pBoxMin.Dispose();
                pBoxMin = null;
            }
        }

        /// <summary>
        /// 最大／恢复窗体
        /// </summary>
        private void pBoxMax_MouseClick(object sender, MouseEventArgs e)
        {
            // The Maximized branch restores the window and sets its bounds back from normalRect;
            // the Normal branch saves the current bounds and then maximises. A minimised form is
            // left unchanged.
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
                pBoxMax.Image = Properties.Resources.userform_max;

                this.Location = normalRect.Location;
                this.Size = normalRect.Size;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                normalRect = new Rectangle(this.Location, this.Size);

                WindowState = FormWindowState.Maximized;
                pBoxMax.Image = Properties.Resources.userform_normal;
            }
        }

        /// <summary>
        ///  实现窗体的最大／还原的切换，通过父类OnMouseDown中消息的发送实现窗体拖动
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            //按下左键
            if (e.Button == MouseButtons.Left)
            {
                // A left double-click toggles maximise through the same handler as the button. The
                // working-area limit is restored first, in case a right double-click set the
                // full-screen limit.
                if (e.Clicks >= 2 && this.MaximizeBox)
                {
                    MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
                    pBoxMax_MouseClick(pBoxMax, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                }
                else if (this.WindowState != FormWindowState.Maximized)
                {
                    // Releasing mouse capture lets the system move loop take over the mouse.
                    // Without it the drag message would have no effect while the form still holds
                    // capture.
                    this.Capture = false;
                    // WM_SYSCOMMAND, SC_MOVE | HTCAPTION
                    Win32.SendMessage(this.Handle, 274, 61458, 0);
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right double-click maximises over the whole screen, taskbar included, but only
                // from the Normal state.
                if (e.Clicks>=2&&this.MaximizeBox&&WindowState==FormWindowState.Normal)
                {
                    this.MaximumSize  = Screen.PrimaryScreen.Bounds.Size;
                    pBoxMax_MouseClick(pBoxMax, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                    
                }
            }

            Focus();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                ReleaseRes();
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The one-pixel frame is drawn only in the Normal state, so maximised and minimised
            // windows have no border. It is drawn after base.OnPaint, over any background or Paint
            // handler output.
            if (this.WindowState == FormWindowState.Normal)
            {
                e.Graphics.DrawRectangle(Pens.CadetBlue, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            }

            //是否显示关闭、最大化和最小化按钮
            if (this.ControlBox && showTitleBar)
            {
                // Button visibility is decided on every paint, so changes to ControlBox,
                // MinimizeBox, MaximizeBox or ShowTitleBar take effect on the next repaint. The
                // close button follows ControlBox alone.
                pBoxClose.Visible = true;
                pBoxMin.Visible = this.MinimizeBox;
                pBoxMax.Visible = this.MaximizeBox;
            }
            else
            {
                pBoxClose.Visible = pBoxMin.Visible = pBoxMax.Visible = false;
            }

            // With the title bar hidden, no icon, gap line or caption is drawn, and the area is
            // painted like the rest of the form.
            if (!showTitleBar)
                return;

            //绘制图标
            if (this.ShowIcon)
                e.Graphics.DrawIcon(this.Icon, new Rectangle(new Point(pBoxTop,pBoxTop),pbSize));

            //绘制分割线
            if (showTitleBarGap)
            {
                // Runs from x = 1 to Width - 2 along y = 30, the boundary between the title bar
                // and ClientRectangleReal.
                e.Graphics.DrawLine(Pens.CadetBlue, new Point(ClientRectangleReal.X, titleBarHeight), new Point(ClientRectangleReal.Width, titleBarHeight));
            }
            

            //绘制窗体标题
            if (!string.IsNullOrEmpty(this.Text))
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                
                SolidBrush b = new SolidBrush(this.ForeColor);
                // The caption starts 3 pixels after the icon's width (x = 29 with defaults) at y =
                // 2. It is one line, vertically centred in a 30-pixel-high box. The box reaches
                // the full form width, so long text can run under the buttons.
                e.Graphics.DrawString(
                    this.Text, this.Font, b,
                    new Rectangle(new Point(this.pbSize.Width+3, this.pBoxTop), new Size(this.Width, titleBarHeight)),
                    sf                    
                    );
                b.Dispose();
                b = null;

                sf.Dispose();
                sf = null;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Buttons are placed right to left, 26 pixels apart with a 3-pixel margin. A 1024-wide
            // form puts close at x = 995, max at 969 and min at 943.
            pBoxClose.Location = new Point(this.Width - pbSize.Width - 3, pBoxTop);
            pBoxMax.Location = new Point(this.Width - pbSize.Width * 2 - 3, pBoxTop);
            pBoxMin.Location = new Point(this.Width - pbSize.Width * 3 - 3, pBoxTop);

            // Invalidation is needed because the border, gap line and caption all depend on the
            // form's size.
            this.Invalidate();
            base.OnSizeChanged(e);
        }

        //窗口改变大小
        protected override void WndProc(ref Message m)
        {
            int band = 5;     //设置当鼠标下鼠标的位置为边框时要调整的宽度和高度
            Point pt;
            switch(m.Msg)
            {
                // Message 132 is the non-client hit test. base.WndProc supplies the default answer
                // first, and the code below overrides it only within 5 pixels of an edge.
                case 132:
                    base.WndProc(ref m);
                    // Edge resizing is disabled while the form is maximised or when it has no
                    // maximise box.
                    if (this.WindowState == FormWindowState.Maximized || !this.MaximizeBox)
                        return;

                    // LParam carries screen coordinates, so the point is converted to client
                    // coordinates before it is compared with the edges.
                    pt = new Point(Util.GetLparamX(m.LParam), Util.GetLparamY(m.LParam));
                    pt = this.PointToClient(pt);
                    // The left and right columns are checked before the top and bottom rows, so
                    // corners win. On a 400x300 form, (2,2) gives HTTOPLEFT, (398,150) gives
                    // HTRIGHT, and (200,150) keeps the base result.
                    if (pt.X <= band)
                    {
                        if (pt.Y <= band)
                            m.Result = (IntPtr)Win32.NCHTTEST_RET.HTTOPLEFT;
                        else if (pt.Y >= this.ClientRectangle.Height - band)
                            m.Result = (IntPtr)Win32.NCHTTEST_RET.HTBOTTOMLEFT;
                        else
                            m.Result = (IntPtr)Win32.NCHTTEST_RET.HTLEFT;
                    }
                    else if (pt.X >= this.Rectangle.Width - band)
                    {
                        if (pt.Y <= band)
                            m.Result = (IntPtr)Win32.NCHTTEST_RET.HTTOPRIGHT;
                        else if (pt.Y >= this.ClientRectangle.Height - band)
                            m.Result = (IntPtr)Win32.NCHTTEST_RET.HTBOTTOMRIGHT;
                        else
                            m.Result = (IntPtr)Win32.NCHTTEST_RET.HTRIGHT;
                    }
                    else if (pt.Y <= band)
                        m.Result = (IntPtr)Win32.NCHTTEST_RET.HTTOP;
                    else if (pt.Y >= this.ClientRectangle.Height - band)
                        m.Result = (IntPtr)Win32.NCHTTEST_RET.HTBOTTOM;
                    break;
                default:
                    base.WndProc(ref m);
                    break;

            }
        }
    }
}
