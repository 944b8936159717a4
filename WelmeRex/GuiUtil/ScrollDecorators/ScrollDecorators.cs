/*
 * Provides scroll bars that cannot take focus and a decorator that attaches them beside a control
 * and scrolls it by a relative offset. SetDecoratorControls creates the non-selectable bars and
 * hands them to the base decorator. HScroll and VScroll read them back from the bottom and right
 * layout params. ScrollIndexPos moves both bars together and clamps each result to the range a
 * user can reach by dragging.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WelmeRex.GuiUtil.ScrollDecorators
{
    public class UnfocusHScrollBar : HScrollBar
    {
        public UnfocusHScrollBar()
        {
            // Clearing Selectable keeps the bar from receiving focus, so clicking it leaves focus
            // where it was.
            SetStyle(ControlStyles.Selectable, false);
        }
    }


    public class UnfocusVScrollBar : VScrollBar
    {
        public UnfocusVScrollBar()
        {
            SetStyle(ControlStyles.Selectable, false);
        }
    }


    public class ScrollBarDecorator : ControlDecorators.ControlDecorator
    {
        public ScrollBarDecorator() { }
        public ScrollBarDecorator(Control c) : base(c) { }

        public HScrollBar HScroll { get { return BottomParam == null ? null : (HScrollBar)BottomParam.DockingControl; } }
        public VScrollBar VScroll { get { return RightParam == null ? null : (VScrollBar)RightParam.DockingControl; } }
        public ControlDecorators.LayoutParam HScrollParam { get { return bottom_param; } }
        public ControlDecorators.LayoutParam VScrollParam { get { return right_param; } }

        public bool SetDecoratorControls(Control t_ctrl, Control l_ctrl) { return SetDecoratorControls(t_ctrl, l_ctrl, true, true); }
        /// <summary>
        /// bv and bh choose whether the vertical and horizontal bars are created; a false flag
        /// passes null to the base for that bar.
        /// </summary>
        public bool SetDecoratorControls(Control t_ctrl, Control l_ctrl, bool bv, bool bh)
        {
            VScrollBar vsb = null;
            if (bv)
            {
                vsb = new UnfocusVScrollBar();
                vsb.TabStop = false;
            }

            HScrollBar hsb = null;
            if (bh)
            {
                hsb = new UnfocusHScrollBar();
                hsb.TabStop = false;
            }

            return base.SetDecoratorControls(t_ctrl, l_ctrl, vsb, hsb);
        }

        /// <summary>
        /// Both bars must exist, since HScroll and VScroll are dereferenced without null checks.
        /// </summary>
        public void ScrollIndexPos(Point pt_delt)
        {
            pt_delt.X += HScroll.Value;
            pt_delt.Y += VScroll.Value;

            // Example: Maximum 100, LargeChange 10, Value 85 and delta 20 give 105, which is
            // clamped to 90.
            if (HScroll.Maximum - HScroll.LargeChange < pt_delt.X)
                pt_delt.X = HScroll.Maximum - HScroll.LargeChange;
            if (HScroll.Minimum > pt_delt.X)
                pt_delt.X = HScroll.Minimum;

            if (VScroll.Maximum - VScroll.LargeChange < pt_delt.Y)
                pt_delt.Y = VScroll.Maximum - VScroll.LargeChange;
            if (VScroll.Minimum > pt_delt.Y)
                pt_delt.Y = VScroll.Minimum;

            HScroll.Value = pt_delt.X;
            VScroll.Value = pt_delt.Y;
        }
    }

}
