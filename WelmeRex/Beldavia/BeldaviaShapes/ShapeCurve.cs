/*
 * Provides open curve shapes whose template is read from the embedded curve.shp resource on first
 * use and kept in the static shape_data. CreateShape clones that template for each caller. The
 * overrides map the base class hooks onto the vertex IDs "sp" and "ep" and the edge keyed by
 * main_line. Serialization adds a single version int after the base data.
 */
using WelmeRex.Beldavia.BeldaviaCommons;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeElements;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.ExIOs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace WelmeRex.Beldavia.BeldaviaShapes
  {
  /// <summary>
  /// curve.shp から作成したシェイプ
  /// </summary>
  public class ShapeCurve : ShapeBaseExtendable
    {
    /// <summary>
    /// IDs of the two end vertices in the resource; only these two IDs are reported as extendable.
    /// </summary>
    public const string vn_sp = "sp";
    public const string vn_ep = "ep";
    /// <summary>メインライン</summary>
    public const string main_line = "mline";

    /// <summary>
    /// Cached template; stays null until SetupShape has read the resource.
    /// </summary>
    protected static ShapeCurve shape_data = null;
    /// <summary> コモンシェイプアイコンのイメージ </summary>
    public static Icon IconObj = null;

    public static string ShapeTypeName = "曲線";
    /// <summary>
    /// curve.shp リソースから生成する
    /// </summary>
    /// <returns>curve.shp を読み込んで生成したコモンシェイプ</returns>
    public static ShapeCurve CreateShape()
      {
      // Guarantees shape_data exists before it is cloned on the next line.
      SetupShape();
      return (ShapeCurve)( shape_data.Clone() );
      }

    public static void SetupShape()
      {
      // Later calls return here, so the resource is read once the template is cached.
      if( shape_data != null )
        return;

      Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
      BinaryReader br = new BinaryReader( asm.GetManifestResourceStream( "WelmeRex.Beldavia.BeldaviaShapes.curve.shp" ) );

      var ssh = new ShapeEditorFileHeader();
      // Either header failure throws, leaving shape_data null so a later call tries again.
      if( !ssh.ReadHeader( br ) )
        throw new System.Exception( "コモンシェイプがリソースから読み込めません" );
      if( ssh.GetResult() != CustomFileHeader.ReadHeaderResult.Success )
        throw new System.Exception( "コモンシェイプがリソースから読み込めません" );

      // dummy name
      NullSerialize.ReadString( br );
      // dummy ShapeKind
      br.ReadInt32( );
      // dummy sdRect
      DrawingSerialize.ReadRectangle( br );

      // Preceded by three reads whose values are discarded; they only advance the stream to the
      // shape body.
      var vS = VEIShape.ReadCreate( br );

      shape_data = new ShapeCurve();
      shape_data.CopyResource( vS );

      // The icon is stored in a static field, so one Icon object serves all instances.
      IconObj = new System.Drawing.Icon( asm.GetManifestResourceStream( "WelmeRex.Beldavia.BeldaviaShapes.curve.ico" ) );
      }

    public override int ShapeKind { get { return (int)ShapeKinds.Curve; } }

    public override string BaseName { get { return "curve"; } }

    public override string ShapeDispName { get { return "曲線"; } }
    /// <summary>
    /// IsDeletableVertex(vid, pos) decides from the vertex's current position and returns the ID to
    /// remove or null; the method reports true only after DeleteVertex ran.
    /// </summary>
    public override bool UpdateByVertex( string vid, bool canDelete )
      {
      if( IsDeletableVertex() && canDelete )
        {
        IVEVertex v = Vertexes.GetByID( vid );
        string result = IsDeletableVertex( vid, v.GetPos( this ) );
        if( result != null )
          {
          DeleteVertex( result );
          return true;
          }
        }
      return false;
      }

    public override List<VEVertex> GetMainLineVertex()
      {
      // Each ID in the mline edge is looked up in verts.Dic, keeping the edge's order in the
      // result.
      VEEdge e = (VEEdge)( edges.Dic[main_line] );
      var list = new List<VEVertex>( e.VertexIDs.Count );
      foreach( string id in e.VertexIDs )
        {
        VEVertex v = (VEVertex)( verts.Dic[id] );
        list.Add( v );
        }
      return list;
      }

    public override VEVertex GetVertexSP()
      {
      return (VEVertex)( verts.Dic[vn_sp] );
      }

    public override VEVertex GetVertexEP()
      {
      return (VEVertex)( verts.Dic[vn_ep] );
      }


    public override VEEdge GetMainEdge()
      {
      return (VEEdge)( edges.Dic[main_line] );
      }

    /// <summary>
    /// The mline edge is returned whatever vid is passed.
    /// </summary>
    public override VEEdgeExtendableVertex GetEdgeExtendable( string vid = null )
      {
      return (VEEdgeExtendableVertex)( edges.Dic[main_line] );
      }

    public override bool IsExtendableSP( string vid )
      {
      return vid == vn_sp;
      }

    public override bool IsExtendableEP( string vid )
      {
      return vid == vn_ep;
      }

    /// <summary>
    /// Writes base data first, then version 1; Read must consume them in that order.
    /// </summary>
    public override void Write( BinaryWriter w )
      {
      base.Write( w );
      int save_ver = 1;
      w.Write( save_ver );
      }

    public override void Read( BinaryReader r )
      {
      base.Read( r );
      // Reads the version only to advance past it.
      int read_ver = r.ReadInt32();
      }
    /// <summary>
    /// バイナリファイルから作成
    /// </summary>
    /// <param name="r"></param>
    /// <returns></returns>
    public static ShapeCurve ReadCreate( BinaryReader r )
      {
      // Builds an empty shape and lets Read fill it from the stream.
      var obj = new ShapeCurve();
      obj.Read( r );
      return obj;
      }
    /// <summary>
    /// メンバーコピー
    /// </summary>
    /// <param name="src"></param>
    /// <returns></returns>
    public override bool CopyMember( object src )
      {
      if( !( src is ShapeCurve ) )
        {
        return false;
        }

      ShapeCurve srcObj = (ShapeCurve)src;

      // ShapeCurve has no instance fields of its own, so copying is left entirely to the base.
      base.CopyMember( src );

      return true;
      }
    /// <summary>
    /// 同じものを作る。
    /// </summary>
    /// <returns></returns>
    public override object Clone()
      {
      var newOne = new ShapeCurve();
      newOne.CopyMember( this );
      return newOne;
      }

    /// <summary>
    /// 等しいかどうか。UID含めてすべて
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals( object obj )
      {
      // Objects of other types, including derived ones, are never equal; equals_impl does the
      // member comparison.
      if( ( obj == null ) || ( this.GetType() != obj.GetType() ) )
        {
        return false;
        }
      return equals_impl( obj );
      }

    public override int GetHashCode() { return base.GetHashCode(); }

    }
  }
