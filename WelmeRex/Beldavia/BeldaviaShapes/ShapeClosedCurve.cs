/*
 * Builds closed-curve shapes from a template that SetupShape reads from the embedded
 * closedcurve.shp resource and caches in the static shape_data. CreateShape returns a clone of
 * that template, so every new shape starts with the same stored vertices, edge and styling. The
 * instance overrides tie the base class hooks to the vertex IDs vn_sp and vn_ep and to the edge
 * keyed by main_body. Write and Read each handle one version int after the base data, so the two
 * must change together.
 */
using WelmeRex.Beldavia.BeldaviaCommons;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeElements;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.ExIOs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace WelmeRex.Beldavia.BeldaviaShapes
  {
  /// <summary>
  /// closedcurve.shp から作成したシェイプ
  /// </summary>
  public class ShapeClosedCurve : ShapeBaseExtendable
    {
    /// <summary>
    /// Vertex IDs as stored in the resource; GetVertexSP, GetVertexEP and the IsExtendable checks
    /// compare against these exact strings.
    /// </summary>
    public const string vn_sp = "0";
    public const string vn_p1 = "1";
    public const string vn_ep = "2";

    /// <summary>
    /// Key of the edge in edges.Dic that carries the curve; every edge lookup in this class goes
    /// through it.
    /// </summary>
    public const string main_body = "body";
    public ShapeClosedCurve() : base()
      {
      }

    /// <summary>
    /// シェイプリソースから値を取得しコピーしたシェイプを作成する
    /// </summary>
    /// <returns></returns>
    public static ShapeClosedCurve CreateShape()
      {
      SetupShape();
      return (ShapeClosedCurve)( shape_data.Clone() );
      }

    public static void SetupShape()
      {
      // Once the template is set, later calls return here and the resource is not read again.
      if( shape_data != null )
        return;

      Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
      BinaryReader br = new BinaryReader( asm.GetManifestResourceStream( "WelmeRex.Beldavia.BeldaviaShapes.closedcurve.shp" ) );

      var ssh = new ShapeEditorFileHeader();
      // A failed read and a non-Success result both throw, so no half-read template is cached.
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

      // The three reads above only move the stream past the stored name, kind and rectangle and
      // discard them, so this read starts at the shape body.
      var vS = VEIShape.ReadCreate( br );

      shape_data = new ShapeClosedCurve();
      shape_data.CopyResource( vS );

      IconObj = new System.Drawing.Icon( asm.GetManifestResourceStream( "WelmeRex.Beldavia.BeldaviaShapes.closedcurve.ico" ) );
      }

    public override int ShapeKind { get { return (int)ShapeKinds.ClosedCurve; } }

    public override string BaseName { get { return "closedcurve"; } }

    public override string ShapeDispName { get { return "閉曲線"; } }
    /// <summary>
    /// Deletes only when the shape allows deletion and the caller passes canDelete;
    /// IsDeletableVertex checks the vertex at its current position and returns the ID to delete or
    /// null, and true is returned only when a deletion happened.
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
      // Vertices are collected in the edge's VertexIDs order, so the list follows the curve.
      VEEdge e = (VEEdge)( edges.Dic[main_body] );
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
      return (VEEdge)( edges.Dic[main_body] );
      }

    /// <summary>
    /// vid is ignored: the body edge is returned for any vertex, and the cast throws if that edge
    /// is not a VEEdgeExtendableVertex.
    /// </summary>
    public override VEEdgeExtendableVertex GetEdgeExtendable( string vid = null )
      {
      return (VEEdgeExtendableVertex)( edges.Dic[main_body] );
      }

    public override bool IsExtendableSP( string vid )
      {
      return vid == vn_sp;
      }

    public override bool IsExtendableEP( string vid )
      {
      return vid == vn_ep;
      }

    public override void Write( BinaryWriter w )
      {
      base.Write( w );
      int save_ver = 1;
      w.Write( save_ver );
      }

    public override void Read( BinaryReader r )
      {
      base.Read( r );
      // Consumes the version int written by Write so the stream stays aligned; its value is not
      // checked.
      int read_ver = r.ReadInt32();
      }

    protected static ShapeClosedCurve shape_data = null;

    /// <summary>コモンシェイプアイコンのイメージ</summary>
    public static System.Drawing.Icon IconObj = null;

    public static string ShapeTypeName = "閉曲線";

    /// <summary>
    /// バイナリファイルから作成
    /// </summary>
    /// <param name="r"></param>
    /// <returns></returns>
    public static ShapeClosedCurve ReadCreate( BinaryReader r )
      {
      // r must be positioned at data laid out by Write: the base fields followed by the version
      // int.
      var obj = new ShapeClosedCurve();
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
      if( !( src is ShapeClosedCurve ) )
        {
        return false;
        }

      ShapeClosedCurve srcObj = (ShapeClosedCurve)src;

      // The class declares no instance fields, so the base copy does all the work.
      base.CopyMember( src );

      return true;
      }
    /// <summary>
    /// 同じものを作る。
    /// </summary>
    /// <returns></returns>
    public override object Clone()
      {
      var newOne = new ShapeClosedCurve();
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
      // Requiring the exact runtime type means an instance of a derived class never equals this
      // one; equals_impl compares the members.
      if( ( obj == null ) || ( this.GetType() != obj.GetType() ) )
        {
        return false;
        }
      return equals_impl( obj );
      }

    public override int GetHashCode() { return base.GetHashCode(); }

    }
  }
