/*
 * Embeds a view control in a ToolStrip as a hosted item, with a thumb panel on one edge that the
 * user drags to resize both this control and the strip. Setup wires the strip's size and location
 * events. On a location change, the dock side of the strip's parent moves the thumb to the
 * opposite edge and swaps width and height when the orientation flips. On a size change, the long
 * side is kept 10 pixels short of the strip. Setup must run before either handler, because both
 * read RefToolStrip and its Parent.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelmeRex.GuiLib.ToolStripDockViews
{
	public class ToolStripDockViewControl : UserControl
	{
		public ToolStripDockViewControl()
		{
			InitializeComponent();

			RefToolStrip = null;
			TscHost = null;
			ThumbSize = 8;
		}

		// Properties

		public ToolStrip RefToolStrip { get; protected set; }

		public ToolStripControlHost TscHost { get; protected set; }

		public Control RefViewCtrl { get; protected set; }

		public int ThumbSize { get; set; }

		// Methods

		public void Setup(ToolStrip ts, Control c)
		{
			RefToolStrip = ts;
			// The strip fills its row, and sizes set by the drag handler are not undone by
			// auto-sizing.
			RefToolStrip.Stretch = true;
			RefToolStrip.AutoSize = false;
			RefToolStrip.CanOverflow = false;
			this.Controls.Add(c);
			c.Dock = DockStyle.Fill;
			RefViewCtrl = c;
			// Docking runs in reverse z-order, so the front-most view docks last and Fill takes
			// only the space the thumb panel leaves.
			RefViewCtrl.BringToFront();

			TscHost = new ToolStripControlHost(this);
			TscHost.AutoSize = false;
			// Mono moves an item that does not fit into the overflow drop-down, and each move
			// rescales this control to the other font; Never keeps it on the strip. Without font
			// scaling, the strip's font does not change the width set on this control either.
			TscHost.Overflow = ToolStripItemOverflow.Never;
			this.AutoScaleMode = AutoScaleMode.None;
			RefToolStrip.Items.Add(TscHost);
			RefToolStrip.SizeChanged += RefToolStrip_SizeChanged;
			RefToolStrip.LocationChanged += RefToolStrip_LocationChanged;
			// Places the thumb for the current dock side right away, rather than waiting for the
			// first move.
			RefToolStrip_LocationChanged(null, null);
		}

		// Events

		private void panelThumb_MouseDown(object sender, MouseEventArgs e)
		{
			is_drag = true;
			// Capture keeps MouseUp coming to the thumb even when the button is released outside
			// it, so drag_pos and e.Location share the thumb's coordinates.
			panelThumb.Capture = true;
			drag_pos = e.Location;
		}

		private void panelThumb_MouseUp(object sender, MouseEventArgs e)
		{
			if (!is_drag)
				return;
			is_drag = false;
			panelThumb.Capture = false;
			if (RefToolStrip == null)
				return;

			// Example: with the thumb docked Right, a press at X=3 and a release at X=43 give
			// X=40, so the control and the strip each widen by 40. With the thumb docked Left, the
			// same move narrows them by 40.
			Point ctrl_diff = new Point(
				e.Location.X - drag_pos.X,
				e.Location.Y - drag_pos.Y);
			switch (panelThumb.Dock)
			{
				case DockStyle.Left:
					this.Width -= ctrl_diff.X;
					RefToolStrip.Width -= ctrl_diff.X;
					break;
				case DockStyle.Right:
					this.Width += ctrl_diff.X;
					RefToolStrip.Width += ctrl_diff.X;
					break;
				case DockStyle.Top:
					this.Height -= ctrl_diff.Y;
					RefToolStrip.Height -= ctrl_diff.Y;
					break;
				case DockStyle.Bottom:
					this.Height += ctrl_diff.Y;
					RefToolStrip.Height += ctrl_diff.Y;
					break;
			}
		}

		private void RefToolStrip_SizeChanged(object sender, System.EventArgs e)
		{
			var cs = RefToolStrip.ClientSize;
			var dock = RefToolStrip.Parent.Dock;
			switch (dock)
			{
				case DockStyle.Top:
				case DockStyle.Bottom:
					// Example: a strip client width of 300 gives a control width of 290. Only the
					// axis along the strip follows it; the other axis is left to the thumb drag.
					this.Width = cs.Width - 10;
					break;
				case DockStyle.Left:
				case DockStyle.Right:
					this.Height = cs.Height - 10;
					break;
			}
		}

		private void RefToolStrip_LocationChanged(object sender, System.EventArgs e)
		{
			var dock = RefToolStrip.Parent.Dock;
			switch (dock)
			{
				case DockStyle.Left:
					if (panelThumb.Dock == DockStyle.Top || 
						panelThumb.Dock == DockStyle.Bottom)
					{
						// The thumb moved from a horizontal edge to a vertical one, so swapping
						// keeps the dragged extent across the strip.
						int w = Width;
						Width = Height;
						Height = w;
					}
					panelThumb.Dock = DockStyle.Right;
					panelThumb.Width = ThumbSize;
					panelThumb.Cursor = Cursors.VSplit;
					break;
				case DockStyle.Right:
					if (panelThumb.Dock == DockStyle.Top ||
						panelThumb.Dock == DockStyle.Bottom)
					{
						int w = Width;
						Width = Height;
						Height = w;
					}
					panelThumb.Dock = DockStyle.Left;
					panelThumb.Width = ThumbSize;
					panelThumb.Cursor = Cursors.VSplit;
					break;
				case DockStyle.Top:
					if (panelThumb.Dock == DockStyle.Left ||
						panelThumb.Dock == DockStyle.Right)
					{
						int w = Width;
						Width = Height;
						Height = w;
					}
					panelThumb.Dock = DockStyle.Bottom;
					panelThumb.Height = ThumbSize;
					panelThumb.Cursor = Cursors.HSplit;
					break;
				case DockStyle.Bottom:
					if (panelThumb.Dock == DockStyle.Left ||
						panelThumb.Dock == DockStyle.Right)
					{
						int w = Width;
						Width = Height;
						Height = w;
					}
					panelThumb.Dock = DockStyle.Top;
					panelThumb.Height = ThumbSize;
					panelThumb.Cursor = Cursors.HSplit;
					break;
			}
		}

		// Overidden methods

		// Mono's ToolStripPanel sizes the strip to the host's preferred size, which would come from
		// the docked children (only the grip); the width set here or by dragging is what counts.
		public override Size GetPreferredSize(Size proposedSize)
		{
			return this.Size;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected bool is_drag;
		protected Point drag_pos;
		private System.Windows.Forms.Panel panelThumb;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.panelThumb = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelThumb
			// 
			this.panelThumb.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelThumb.Location = new System.Drawing.Point(56, 0);
			this.panelThumb.Name = "panelThumb";
			this.panelThumb.Size = new System.Drawing.Size(8, 64);
			this.panelThumb.TabIndex = 0;
			this.panelThumb.MouseDown += new System.Windows.Forms.MouseEventHandler(panelThumb_MouseDown);
			this.panelThumb.MouseUp += new System.Windows.Forms.MouseEventHandler(panelThumb_MouseUp);
			// 
			// ToolStripDockViewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelThumb);
			this.MinimumSize = new System.Drawing.Size(32, 32);
			this.Name = "ToolStripDockViewControl";
			this.Size = new System.Drawing.Size(64, 64);
			this.ResumeLayout(false);
		}
	}
}
