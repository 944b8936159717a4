/*
 * Turns a press, drag and release on a WinForms control into a tracking session. StartTracking
 * records the press point, captures the mouse and hooks the control's MouseMove, MouseUp and
 * Paint; each control event then updates the stored positions and raises the tracker's own
 * MouseMove, MouseUp or Paint event, to which subclasses attach handlers in SetupHandler. A
 * qualifying release raises MouseUp, unhooks the control and releases capture, so the same tracker
 * can start again. VETracker adds a coordinate converter and a position trimmer, set to
 * LogicalUnitNull and TrimPosNull by default.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using WelmeRex.DrawUtil.DrawFW;

namespace WelmeRex.ShapeLib.VEShapeEdits
{
#region Trackerベースクラス

    /// <summary>
    /// TrackerのBaseクラス
    /// マウスのトラッキング処理を仕込んであるクラス
    /// </summary>
    public class Tracker
    {
      public delegate void TrackingEventHandler(Tracker tracker);
      public delegate void TrackingMouseEventHandler(Tracker tracker, object sender, MouseEventArgs e);
      public delegate void TrackingPaintEventHandler(Tracker tracker, object sender, PaintEventArgs e);

      protected Control ref_ctrl;     //!< 参照コントロール
      protected Point start_pos;      //!< 開始時の座標
      protected Point now_pos;        //!< 現在の座標
      protected Point before_pos;     //!< 直前の座標
      /// <summary>
      /// When null any button ends tracking; otherwise a release of an unlisted button is ignored
      /// and tracking continues.
      /// </summary>
      protected List<MouseButtons> up_judge_buttons; //!< マウスアップ時の判定に使用するボタン

      /// <summary>
      /// カスタムイベント定義
      /// </summary>
      protected event TrackingMouseEventHandler move_evt;
      protected event TrackingMouseEventHandler up_evt;
      protected event TrackingPaintEventHandler paint_evt;

      public Tracker()
      {
      }

      /// <summary>
      /// 参照コントロール
      /// </summary>
      public Control RefCtrl
      {
        get
        {
          return this.ref_ctrl;
        }
        set
        {
          this.ref_ctrl = value;
        }
      }

      /// <summary>
      /// 開始時の座標
      /// </summary>
      public Point StartPos
      {
        get
        {
          return this.start_pos;
        }
        set
        {
          this.start_pos = value;
        }
      }

      /// <summary>
      /// 現在の座標
      /// </summary>
      public Point NowPos
      {
        get
        {
          return this.now_pos;
        }
        set
        {
          this.now_pos = value;
        }
      }


      /// <summary>
      /// 直前の座標
      /// </summary>
      public Point BeforePos
      {
        get
        {
          return this.before_pos;
        }
        set
        {
          this.before_pos = value;
        }
      }

      /// <summary>
      /// マウスアップ時の判定に使用するボタン
      /// </summary>
      public List<MouseButtons> UpJudgeButtons
      {
        get
        {
          return this.up_judge_buttons;
        }
        set
        {
          this.up_judge_buttons = value;
        }
      }

      /// <summary>
      /// クリックされた判定を行う
      /// </summary>
      public bool IsClicked
      {
        get
        {
          // True only when the release point equals the press point exactly, e.g. a one-pixel move
          // makes it false.
          if (this.NowPos.X == this.StartPos.X)
          {
            if (NowPos.Y == StartPos.Y)
            {
              return true;
            }
          }
          return false;
        }
      }


      /// <summary>
      /// 移動イベント
      /// </summary>
      public event TrackingMouseEventHandler MouseMove
      {
        add { this.move_evt += value; }
        remove { this.move_evt -= value; }
      }


      /// <summary>
      /// マウスアップイベント
      /// </summary>
      public event TrackingMouseEventHandler MouseUp
      {
        add { this.up_evt += value; }
        remove { this.up_evt -= value; }
      }


      /// <summary>
      /// 描画イベント
      /// </summary>
      public event TrackingPaintEventHandler Paint
      {
        add { this.paint_evt += value; }
        remove { this.paint_evt -= value; }
      }

      /// <summary>
      /// ハンドラのセットアップ
      /// </summary>
      public virtual void SetupHandler()
      {
      }

      /// <summary>
      /// トラッキングの開始
      /// </summary>
      /// <param name="c">親コントロール</param>
      /// <param name="pt">マウスイベントハンドラから貰った座標</param>
      public virtual void StartTracking(Control c, Point pt)
      {
        this.ref_ctrl = c;
        this.start_pos = pt;
        this.now_pos = pt;
        this.before_pos = pt;
        // Capture keeps mouse moves and the release coming to this control even when the pointer
        // leaves it.
        this.ref_ctrl.Capture = true;
        // Only a release unhooks these, so starting again before a release hooks them twice and
        // each handler runs twice per event.
        this.ref_ctrl.MouseMove += OnMouseMove;
        this.ref_ctrl.MouseUp += OnMouseUp;
        this.ref_ctrl.Paint += OnPaint;
      }

      /// <summary>
      /// マウスがクリックされたまま移動されていなければ真
      /// </summary>
      /// <returns></returns>
      public bool IsNotMoved()
      {
        if ((this.now_pos.X == this.start_pos.X) &&
            (this.now_pos.Y == this.start_pos.Y))
        {
          return true;
        }
        return false;
      }

      /// <summary>
      /// マウス移動時のイベントハンドラ
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public virtual void  OnMouseMove(object sender, MouseEventArgs e)
      {
        // NowPos is updated before the handlers and BeforePos only after, so handlers see the
        // previous point in BeforePos and the new one in NowPos; a handler that changes NowPos
        // also changes what BeforePos becomes.
        this.now_pos = e.Location;

        if (this.move_evt != null)
        {
          this.move_evt(this, sender, e);
        }

        this.before_pos = this.now_pos;
      }

      /// <summary>
      /// 描画イベントハンドラ
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public virtual void OnPaint(object sender, PaintEventArgs e)
      {
        if (this.paint_evt != null)
        {
          this.paint_evt(this, sender, e);
        }
      }

      /// <summary>
      /// マウスアップ時のイベントハンドラ
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public virtual void OnMouseUp(object sender, MouseEventArgs e)
      {
        // A release of a button not in the list returns before any state changes, so capture and
        // the hooks stay in place.
        if (this.UpJudgeButtons != null &&
            !this.UpJudgeButtons.Contains(e.Button))
        {
          return;
        }

        // BeforePos is not updated on release, so MouseUp handlers see the last move point in it.
        this.now_pos = e.Location;

        if (this.up_evt != null)
        {
          this.up_evt(this, sender, e);
        }

        // Unhooked after the handlers so they can still use RefCtrl and the positions; capture is
        // released last.
        this.ref_ctrl.MouseMove -= OnMouseMove;
        this.ref_ctrl.MouseUp -= OnMouseUp;
        this.ref_ctrl.Paint -= OnPaint;

        this.ref_ctrl.Capture = false;

      }
    }

#endregion

#region VETracker

    /// <summary>
    /// Vistaエディタのトラッカ定義
    /// 論理単位系と位置クリッピングを保持する
    /// </summary>
    public class VETracker : Tracker
    {
      public delegate T ConvFunc<T>(T pt);

      private ILogicalUnit ref_lu;  //!< 論理単位系
      private ITrimPos ref_trim;    //!< 位置クリッピング

      public VETracker() : base()
      {
        // Defaults so that a tracker started without a converter or trimmer still has objects to
        // call.
        RefLogicalUnit = new LogicalUnitNull();
        RefTrim = new TrimPosNull();
      }

      /// <summary>
      /// 座標変換ユーティリティ
      /// </summary>
      public ILogicalUnit RefLogicalUnit
      {
        get
        {
          return this.ref_lu;
        }
        set
        {
          this.ref_lu = value;
        }
      }

      /// <summary>
      /// クリッピングユーティリティ
      /// </summary>
      public ITrimPos RefTrim
      {
        get
        {
          return this.ref_trim;
        }
        set
        {
          this.ref_trim = value;
        }
      }

      /// <summary>
      /// 現在の論理単位系での位置
      /// </summary>
      public Point NowPosLP
      {
        get;
        set;
      }

      /// <summary>
      /// 直前の論理単位系での位置
      /// </summary>
      public Point BeforePosLP
      {
        get;
        set;
      }

      /// <summary>
      /// トラッキングを始めたときの論理単位系での位置
      /// </summary>
      public Point StartPosLP
      {
        get;
        set;
      }

      /// <summary>
      /// 論理単位系でクリックされた判定を行う
      /// </summary>
      public bool IsClickedLP
      {
        get
        {
          // Same exact test as IsClicked but on NowPosLP and StartPosLP, which this class does not
          // fill itself.
          if (this.NowPosLP.X == this.StartPosLP.X)
          {
            if (NowPosLP.Y == StartPosLP.Y)
            {
              return true;
            }
          }
          return false;
        }        
      }

    }
#endregion
}
