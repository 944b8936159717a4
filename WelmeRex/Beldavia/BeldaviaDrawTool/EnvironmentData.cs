/*
 * Holds the drawing tool's user settings: selection and vertex sizes, smoothing and text rendering
 * modes, mouse-wheel actions per modifier key, form and toolbar layouts, shortcut keys and one
 * flag. Settings persist in a binary file in the executable's directory. SaveSetting writes
 * version 2 and LoadSetting reads fields back in the same fixed order, so the two must change in
 * lockstep. A failed or unknown-version load resets everything to the Init defaults. CopyMember
 * copies each setting, cloning nested objects, and Clone is a new default instance filled by
 * CopyMember.
 */
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.GuiUtil.ControlTools;
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
    public class EnvironmentData : ICopyMember, ICloneable
    {
        /// <summary>
        /// Both load and save resolve this name against the directory of
        /// Application.ExecutablePath.
        /// </summary>
        public const string FileName = "aiesdrawtool_config.dat";

        /// <summary>
        /// Stored as int, so reordering these members changes the meaning of values in existing
        /// files.
        /// </summary>
        public enum MouseWheelOperations { Nothing, VScroll, HScroll, Zoom };
        public EnvironmentData()
        {
            // Init runs here, so every nested settings object exists before LoadSetting or
            // CopyMember use it.
            this.Init();
        }

        public int SelectMargin {get;set;}
        public int VertexSize {get;set;}
        public System.Drawing.Drawing2D.SmoothingMode DrawMode {get;set;}
        public TextRenderingHint DrawTextMode {get;set;}

        /// <summary>
        /// Action for the wheel without modifiers; the Shift and Ctrl variants follow. Each action
        /// is paired with a Reverse flag stored right after it in the file.
        /// </summary>
        public MouseWheelOperations WheelOp {get;set;}
        public bool WheelOpReverse {get;set;}
        public MouseWheelOperations WheelOpShift {get;set;}
        public bool WheelOpShiftReverse { get;set;}
        public MouseWheelOperations WheelOpCtrl {get;set;}
        public bool WheelOpCtrlReverse {get;set;}
        /// <summary>
        /// A Keys value, Shift by default, stored as an int.
        /// </summary>
        public System.Windows.Forms.Keys MoreSelectShapeModKey { get; set; }

        public FormSetting MainFormSetting { get; set; }
        public FormSetting PropShapeSetting { get; set; }
        public FormSetting CustomDataFormSetting { get; set; }
        public FormSetting CustomDataListFormSetting { get; set; }
        public FormSetting ShapeTextListFormSetting { get; set; }

        public ToolBarSetting ToolStdSetting { get; set; }
        public ToolBarSetting ToolShapeSetting { get; set; }
        /// <summary>
        /// Saved as four ints (X, Y, Width, Height); Rectangle.Empty by default.
        /// </summary>
        public Rectangle ToolShapeViewRect { get; set; }

        public ShortcutCommand KeyCom {get;set;}

        /// <summary>
        /// Last value in the file; false by default.
        /// </summary>
        public bool BynaryRegion {get;set;}

        public void Init()
        {
            // Defaults: margin 3 and vertex size 3.
            this.SelectMargin = 3;
            this.VertexSize = 3;
            this.DrawMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            this.DrawTextMode = TextRenderingHint.SystemDefault;
            this.WheelOp = MouseWheelOperations.VScroll;
            this.WheelOpShift = MouseWheelOperations.HScroll;
            this.WheelOpCtrl = MouseWheelOperations.Zoom;
            this.WheelOpReverse  = false;
            this.WheelOpShiftReverse = false;
            this.WheelOpCtrlReverse = false;
            MoreSelectShapeModKey = Keys.Shift;
            this.MainFormSetting = new FormSetting();
            this.PropShapeSetting = new FormSetting(); 
            this.CustomDataFormSetting = new FormSetting();
            this.CustomDataListFormSetting = new FormSetting();
            this.ShapeTextListFormSetting = new FormSetting();
            this.ToolStdSetting = new ToolBarSetting();
            this.ToolShapeSetting = new ToolBarSetting();
            this.ToolShapeViewRect = Rectangle.Empty;
            this.KeyCom = new ShortcutCommand();
            // Fills the shortcut table with its default bindings.
            this.KeyCom.CreateDefault();
            this.BynaryRegion = false;
        }

        public bool LoadSetting()
        {
            try {
                using(Stream fs = File.OpenRead(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath) , EnvironmentData.FileName))) {
                using(BinaryReader br = new BinaryReader(fs)) {
                    // Version comes first; only 1 and 2 are read, and any other value resets to
                    // defaults and returns false.
                    int ver = br.ReadInt32();
                    if(ver != 1 && ver != 2) {
                        this.Init();
                        return false;
                    }
                    this.SelectMargin = br.ReadInt32();
                    this.VertexSize = br.ReadInt32();
                    // Enum fields are cast directly from the stored ints.
                    this.DrawMode = (System.Drawing.Drawing2D.SmoothingMode)br.ReadInt32();
                    this.DrawTextMode = (System.Drawing.Text.TextRenderingHint)br.ReadInt32();
                    this.WheelOp = (MouseWheelOperations)br.ReadInt32();
                    this.WheelOpReverse = br.ReadBoolean();
                    this.WheelOpShift = (MouseWheelOperations)br.ReadInt32();
                    this.WheelOpShiftReverse = br.ReadBoolean();
                    this.WheelOpCtrl = (MouseWheelOperations)br.ReadInt32();
                    this.WheelOpCtrlReverse = br.ReadBoolean();
                    MoreSelectShapeModKey = (Keys)br.ReadInt32();
                    this.MainFormSetting.FileRead(br);
                    this.PropShapeSetting.FileRead(br);
                    this.CustomDataFormSetting.FileRead(br);
                    this.CustomDataListFormSetting.FileRead(br);
                    // Version 1 files have no block for this form, so in those files
                    // ToolStdSetting follows CustomDataListFormSetting directly and this setting
                    // keeps its current value.
                    if(ver > 1) {
                        this.ShapeTextListFormSetting.FileRead(br);
                    }
                    this.ToolStdSetting.FileRead(br);
                    this.ToolShapeSetting.FileRead(br);
                    int tx = br.ReadInt32();
                    int ty = br.ReadInt32();
                    int tw = br.ReadInt32();
                    int th = br.ReadInt32();
                    this.ToolShapeViewRect = new Rectangle(tx, ty, tw, th);
                    // Recreated here because the public setter allows KeyCom to be null.
                    if(this.KeyCom == null) this.KeyCom = new ShortcutCommand();
                    this.KeyCom.Read(br);
                    this.BynaryRegion = br.ReadBoolean();
                }
                }
            }catch(Exception) {
                // Any exception, such as a missing file or a stream that ends early, discards the
                // fields read so far and restores defaults.
                this.Init();
                return false;
            }
            return true;
        }

        public bool SaveSetting()
        {
            try {
                // FileMode.Create truncates any existing file before writing.
                using(Stream fs = new FileStream(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath) , EnvironmentData.FileName), FileMode.Create, FileAccess.Write)) {
                using(BinaryWriter bw = new BinaryWriter(fs)) {
                    // Always version 2, so ShapeTextListFormSetting is written and is read back by
                    // the ver > 1 branch.
                    bw.Write(2); // Version
                    bw.Write(this.SelectMargin);
                    bw.Write(this.VertexSize);
                    bw.Write((int)this.DrawMode);
                    bw.Write((int)this.DrawTextMode);
                    bw.Write((int)this.WheelOp);
                    bw.Write(this.WheelOpReverse);
                    bw.Write((int)this.WheelOpShift);
                    bw.Write(this.WheelOpShiftReverse);
                    bw.Write((int)this.WheelOpCtrl);
                    bw.Write(this.WheelOpCtrlReverse);
                    bw.Write((int)this.MoreSelectShapeModKey);
                    this.MainFormSetting.FileWriter(bw);
                    this.PropShapeSetting.FileWriter(bw);
                    this.CustomDataFormSetting.FileWriter(bw);
                    this.CustomDataListFormSetting.FileWriter(bw);
                    this.ShapeTextListFormSetting.FileWriter(bw);
                    this.ToolStdSetting.FileWriter(bw);
                    this.ToolShapeSetting.FileWriter(bw);
                    bw.Write(this.ToolShapeViewRect.X);
                    bw.Write(this.ToolShapeViewRect.Y);
                    bw.Write(this.ToolShapeViewRect.Width);
                    bw.Write(this.ToolShapeViewRect.Height);
                    this.KeyCom.Write(bw);
                    // Write order must match the read order in LoadSetting field for field.
                    bw.Write(this.BynaryRegion);
                }
                }
            } catch(Exception) {
                // Errors are swallowed and reported only as false.
                return false;
            }
            return true;
        }

        public bool CopyMember(object src)
        {
            // Any other type returns false and changes nothing.
            if(!(src is EnvironmentData)) return false;
            EnvironmentData env = src as EnvironmentData;
            this.SelectMargin = env.SelectMargin;
            this.VertexSize = env.VertexSize;
            this.DrawMode = env.DrawMode;
            this.DrawTextMode = env.DrawTextMode;
            this.WheelOp = env.WheelOp;
            this.WheelOpReverse = env.WheelOpReverse;
            this.WheelOpShift = env.WheelOpShift;
            this.WheelOpShiftReverse = env.WheelOpShiftReverse;
            this.WheelOpCtrl = env.WheelOpCtrl;
            this.WheelOpCtrlReverse = env.WheelOpCtrlReverse;
            this.MoreSelectShapeModKey = env.MoreSelectShapeModKey;
            // Nested settings are cloned rather than shared, so changing one instance's layouts or
            // shortcuts does not touch the other.
            this.MainFormSetting = env.MainFormSetting.Clone() as FormSetting;
            this.PropShapeSetting = env.PropShapeSetting.Clone() as FormSetting;
            this.CustomDataFormSetting = env.CustomDataFormSetting.Clone() as FormSetting;
            this.CustomDataListFormSetting = env.CustomDataListFormSetting.Clone() as FormSetting;
            this.ShapeTextListFormSetting = env.ShapeTextListFormSetting.Clone() as FormSetting;
            this.ToolStdSetting = env.ToolStdSetting.Clone() as ToolBarSetting;
            this.ToolShapeSetting = env.ToolShapeSetting.Clone() as ToolBarSetting;
            // Rectangle is a struct, so assignment copies it.
            this.ToolShapeViewRect = env.ToolShapeViewRect;
            this.KeyCom = env.KeyCom.Clone() as ShortcutCommand;
            this.BynaryRegion = env.BynaryRegion;
            return true;            
        }

        public object Clone()
        {
            // The constructor runs Init first, then CopyMember overwrites every property with this
            // instance's values.
            EnvironmentData env = new EnvironmentData();
            env.CopyMember(this);
            return env;
        }
    }
}
