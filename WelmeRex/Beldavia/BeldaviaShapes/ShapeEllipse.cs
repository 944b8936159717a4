/*
 * Creates ellipse shapes by cloning a template that SetupShape loads once from the embedded
 * ellipse.shp resource into the static shape_data. Unlike the curve shapes it derives from
 * ShapeBase, so it has no vertex deletion or extension hooks. Its single edge, keyed by main_rect,
 * is exposed both as a plain VEEdge and as a VEEdgeEllipseRC. Write and Read add one version int
 * after the base data.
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
  /// ellipse.shp から作成したシェイプ
  /// </summary>
  public class ShapeEllipse : ShapeBase
    {
    /// <summary>
    /// IDs of the vertices GetVertexSP and GetVertexEP look up in verts.Dic.
    /// </summary>
    public const string vn_sp = "sp";
    public const string vn_ep = "ep";

    /// <summary>
    /// Key of the ellipse edge in edges.Dic.
    /// </summary>
    public const string main_rect = "body";
    public ShapeEllipse() : base()
      {
      }

    /// <summary>
    /// シェイプリソースから値を取得しコピーしたシェイプを作成する
    /// </summary>
    /// <returns></returns>
    public static ShapeEllipse CreateShape()
      {
      // Loads the template on first call; each result is a separate clone.
      SetupShape();
      return (ShapeEllipse)( shape_data.Clone() );
      }

    public static void SetupShape()
      {
      if( shape_data != null )
        return;

      Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
      BinaryReader br = new BinaryReader( asm.GetManifestResourceStream( "WelmeRex.Beldavia.BeldaviaShapes.ellipse.shp" ) );

      var ssh = new ShapeEditorFileHeader();
      // Any header failure throws before shape_data is assigned.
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

      // The stored name, kind and rectangle were read just above only to skip them.
      var vS = VEIShape.ReadCreate( br );

      shape_data = new ShapeEllipse();
      shape_data.CopyResource( vS );

      IconObj = new System.Drawing.Icon( asm.GetManifestResourceStream( "WelmeRex.Beldavia.BeldaviaShapes.ellipse.ico" ) );
      }

    public override int ShapeKind { get { return (int)ShapeKinds.Ellipse; } }

    public override string BaseName { get { return "ellipse"; } }

    public override string ShapeDispName { get { return "楕円"; } }
    /// <summary>
    /// Collects the vertices of the body edge in the order listed by its VertexIDs.
    /// </summary>
    public override List<VEVertex> GetMainLineVertex()
      {
      VEEdge e = (VEEdge)( edges.Dic[main_rect] );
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


    /// <summary>
    /// Typed accessor for the ellipse edge; the cast throws if the edge under main_rect is another
    /// edge type.
    /// </summary>
    public VEEdgeEllipseRC GetEdgeMain()
      {
      return (VEEdgeEllipseRC)( edges.Dic[main_rect] );
      }

    /// <summary>
    /// Routes the base class request through the typed accessor, so both return the same edge.
    /// </summary>
    public override VEEdge GetMainEdge()
      {
      return GetEdgeMain();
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
      // The version is consumed to stay in step with Write, not compared.
      int read_ver = r.ReadInt32();
      }

    protected static ShapeEllipse shape_data = null;

    /// <summary>コモンシェイプアイコンのイメージ</summary>
    public static System.Drawing.Icon IconObj = null;

    public static string ShapeTypeName = "楕円";
    /// <summary>
    /// バイナリファイルから作成
    /// </summary>
    /// <param name="r"></param>
    /// <returns></returns>
    public static ShapeEllipse ReadCreate( BinaryReader r )
      {
      // The stream must hold base data followed by the version int.
      var obj = new ShapeEllipse();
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
      if( !( src is ShapeEllipse ) )
        {
        return false;
        }

      ShapeEllipse srcObj = (ShapeEllipse)src;

      // No instance fields are declared here, so base.CopyMember copies everything.
      base.CopyMember( src );

      return true;
      }
    /// <summary>
    /// 同じものを作る。
    /// </summary>
    /// <returns></returns>
    public override object Clone()
      {
      var newOne = new ShapeEllipse();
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
      // Exact type equality rules out derived instances before equals_impl runs.
      if( ( obj == null ) || ( this.GetType() != obj.GetType() ) )
        {
        return false;
        }
      return equals_impl( obj );
      }

    public override int GetHashCode() { return base.GetHashCode(); }
    }
  }
