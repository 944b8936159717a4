/*
 * Keeps a form's and a toolbar's placement across runs. Each settings class captures state from a
 * live control, writes it as a fixed binary record, reads it back and applies it. FormSetting
 * records the normal bounds and whether the form was maximized. ToolBarSetting records which
 * ToolStripContainer panel a ToolStrip sat in, plus its location and visibility. has_value gates
 * every apply method, so a fresh setting leaves the control untouched. FileRead must consume
 * fields in exactly the order FileWriter writes them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WelmeRex.GuiUtil.ControlTools
{
    /// <summary>
    /// フォームの位置・大きさ・状態の保存
    /// </summary>
    public class FormSetting : ICloneable
    {
        /// <summary>
        /// 保存した値があるか
        /// </summary>
        protected bool has_value;

        /// <summary>
        /// 通常表示時の位置と大きさ
        /// </summary>
        protected Rectangle bounds;

        /// <summary>
        /// 最大化していたか
        /// </summary>
        protected FormWindowState state = FormWindowState.Normal;

        public FormSetting() { }

        /// <summary>
        /// 保存した位置・大きさ・状態をフォームに設定する（未保存なら何もしない）。Loadで呼ぶ。
        /// </summary>
        public void SetTo(Form f)
        {
            if (!this.has_value)
                return;

            // A manual start position keeps Windows Forms from choosing its own location over the
            // saved bounds.
            f.StartPosition = FormStartPosition.Manual;
            // The bounds are set while the form is Normal so they become its restore size, and
            // maximizing afterwards keeps them as what it returns to.
            f.WindowState = FormWindowState.Normal;
            f.Bounds = this.bounds;
            if (this.state == FormWindowState.Maximized)
                f.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// フォームの位置・大きさ・状態を取り込む。最大化・最小化中は元の大きさを取る。FormClosingで呼ぶ。
        /// </summary>
        public void SetFrom(Form f)
        {
            // RestoreBounds gives the normal-state rectangle while the form is maximized or
            // minimized, so those sizes are never saved as the bounds.
            if (f.WindowState == FormWindowState.Normal)
                this.bounds = f.Bounds;
            else
                this.bounds = f.RestoreBounds;

            // 最小化状態では復元しない
            this.state = f.WindowState == FormWindowState.Maximized ? FormWindowState.Maximized : FormWindowState.Normal;
            this.has_value = true;
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        public void FileRead(BinaryReader br)
        {
            // The record is a bool has_value, four Int32 values for X, Y, Width and Height, and
            // the window state as an Int32: 21 bytes in all.
            this.has_value = br.ReadBoolean();
            int x = br.ReadInt32();
            int y = br.ReadInt32();
            int w = br.ReadInt32();
            int h = br.ReadInt32();
            this.bounds = new Rectangle(x, y, w, h);
            // The state is cast without a range check, and SetTo acts only on Maximized, so any
            // other stored value restores as a normal window.
            this.state = (FormWindowState)br.ReadInt32();
        }

        /// <summary>
        /// 書き込み
        /// </summary>
        public void FileWriter(BinaryWriter bw)
        {
            bw.Write(this.has_value);
            bw.Write(this.bounds.X);
            bw.Write(this.bounds.Y);
            bw.Write(this.bounds.Width);
            bw.Write(this.bounds.Height);
            bw.Write((int)this.state);
        }

        public object Clone()
        {
            // MemberwiseClone gives an independent copy because every field is a value type.
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// ツールバーの配置パネル・位置・表示の保存
    /// </summary>
    public class ToolBarSetting : ICloneable
    {
        /// <summary>
        /// 保存した値があるか
        /// </summary>
        protected bool has_value;

        /// <summary>
        /// 置かれていたToolStripPanel（Top, Bottom, Left, Right）
        /// </summary>
        protected DockStyle panel_dock = DockStyle.Top;

        /// <summary>
        /// パネル内の位置
        /// </summary>
        protected Point location;

        /// <summary>
        /// 表示していたか
        /// </summary>
        protected bool visible = true;

        public ToolBarSetting() { }

        /// <summary>
        /// 保存したパネルにツールバーを移す（未保存なら何もしない）
        /// </summary>
        public void SetDockTo(ToolStrip ts, ToolStripContainer c)
        {
            if (!this.has_value)
                return;

            ToolStripPanel panel;
            // Any stored dock other than Bottom, Left or Right, including Fill or None, selects
            // the top panel.
            switch (this.panel_dock)
            {
                case DockStyle.Bottom: panel = c.BottomToolStripPanel; break;
                case DockStyle.Left: panel = c.LeftToolStripPanel; break;
                case DockStyle.Right: panel = c.RightToolStripPanel; break;
                default: panel = c.TopToolStripPanel; break;
            }

            // Join is skipped when the toolbar is already in that panel, so its current position
            // there is kept until SetTo.
            if (ts.Parent != panel)
                panel.Join(ts, this.location);
        }

        /// <summary>
        /// 保存した位置と表示をツールバーに設定する（未保存なら何もしない）
        /// </summary>
        public void SetTo(ToolStrip ts)
        {
            if (!this.has_value)
                return;

            ts.Location = this.location;
            ts.Visible = this.visible;
        }

        /// <summary>
        /// ツールバーのパネル・位置・表示を取り込む
        /// </summary>
        public void SetFrom(ToolStrip ts)
        {
            // If the parent is not a ToolStripPanel, the previous panel_dock is kept and only the
            // location and visibility are taken.
            var panel = ts.Parent as ToolStripPanel;
            if (panel != null)
                this.panel_dock = panel.Dock;
            this.location = ts.Location;
            // Control.Visible reads false while any parent is hidden, so this captures true only
            // while the toolbar's form is shown.
            this.visible = ts.Visible;
            this.has_value = true;
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        public void FileRead(BinaryReader br)
        {
            // The record is bool has_value, Int32 dock, Int32 X, Int32 Y and bool visible,
            // matching FileWriter.
            this.has_value = br.ReadBoolean();
            this.panel_dock = (DockStyle)br.ReadInt32();
            int x = br.ReadInt32();
            int y = br.ReadInt32();
            this.location = new Point(x, y);
            this.visible = br.ReadBoolean();
        }

        /// <summary>
        /// 書き込み
        /// </summary>
        public void FileWriter(BinaryWriter bw)
        {
            bw.Write(this.has_value);
            bw.Write((int)this.panel_dock);
            bw.Write(this.location.X);
            bw.Write(this.location.Y);
            bw.Write(this.visible);
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
