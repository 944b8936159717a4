/*
 * Creates gear shapes: SetupShape reads the embedded Gear.shp resource once, copies it into the
 * static shape_data and then attaches a BeldaviaEdgeGear built in code over the single vertex
 * vn_cp. CreateShape returns clones of that template. Unlike the other shapes here, Read rejects
 * any stored version other than 1 with a VerException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WelmeRex.Beldavia.BeldaviaCommons;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeElements;

namespace WelmeRex.Beldavia.BeldaviaShapes
  {
  /// <summary>
  /// Gear.shp から作成したシェイプ
  /// </summary>
  public class ShapeGear : ShapeBase
    {
    /// <summary>
    /// ID of the vertex the gear edge is built on.
    /// </summary>
    public const string vn_cp = "CP";

    /// <summary>メインライン</summary>
    public const string main_body = "body";
    public ShapeGear() : base()
      {
      }

    /// <summary>
    /// Gear.shp リソースから生成する
    /// </summary>
    /// <returns>Gear.shp を読み込んで生成したコモンシェイプ</returns>
    public static ShapeGear CreateShape()
      {
      // The gear edge is added during setup, so every clone carries it.
      SetupShape();
      return (ShapeGear)( shape_data.Clone() );
      }

    public static void SetupShape()
      {
      if( shape_data != null )
        return;

      Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
      BinaryReader br = new BinaryReader( asm.GetManifestResourceStream( "WelmeRex.Beldavia.BeldaviaShapes.Gear.shp" ) );

      var ssh = new ShapeEditorFileHeader();
      if( !ssh.ReadHeader( br ) )
        throw new System.Exception( "コモンシェイプがリソースから読み込めません" );
      if( ssh.GetResult() != CustomFileHeader.ReadHeaderResult.Success )
        throw new System.Exception( "コモンシェイプがリソースから読み込めません" );

      // dummy name
      NullSerialize.ReadString( br );
      // dummy ShapeKind
      br.ReadInt32();
      // dummy sdRect
      DrawingSerialize.ReadRectangle( br );

      // Preceded by three reads that skip the stored name, kind and rectangle.
      var vS = VEIShape.ReadCreate( br );

      shape_data = new ShapeGear();
      shape_data.CopyResource( vS );

      // The gear edge uses the single vertex vn_cp and is keyed main_body, which GetMainEdge later
      // looks up.
      var e = new BeldaviaEdgeGear( new List<string> { vn_cp }, main_body, shape_data );

      // Default gear parameters are applied before the edge joins the template, so clones start
      // from them.
      e.SetDefault();
      shape_data.Edges.Add( e );

      IconObj = new System.Drawing.Icon( asm.GetManifestResourceStream( "WelmeRex.Beldavia.BeldaviaShapes.Gear.ico" ) );
      }

    public override int ShapeKind { get { return (int)ShapeKinds.Gear; } }

    public override string BaseName { get { return "Gear"; } }

    public override string ShapeDispName { get { return "歯車"; } }

    /// <summary>
    /// Returns the gear edge added in SetupShape; ShapeGearConverter casts it to BeldaviaEdgeGear.
    /// </summary>
    public override VEEdge GetMainEdge()
      {
      return (VEEdge)( edges.Dic[main_body] );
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
      int read_ver = r.ReadInt32();
      // Only version 1 is accepted; any other value throws instead of reading on.
      if( read_ver != 1 )
        throw new VerException( typeof( ShapeGear ) );
      }

    protected static ShapeGear shape_data = null;

    /// <summary> コモンシェイプアイコンのイメージ </summary>
    public static System.Drawing.Icon IconObj = null;

    public static string ShapeTypeName = "歯車";
    /// <summary>
    /// バイナリファイルから復元
    /// </summary>
    /// <param name="r"></param>
    /// <returns></returns>
    public static ShapeGear ReadCreate( BinaryReader r )
      {
      // r must be positioned at data produced by Write.
      var obj = new ShapeGear();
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
      if( !( src is ShapeGear ) )
        {
        return false;
        }

      ShapeGear srcObj = (ShapeGear)src;

      // All copying is done by the base; ShapeGear adds no instance fields.
      base.CopyMember( src );

      return true;
      }
    /// <summary>
    /// 同じものを作る。
    /// </summary>
    /// <returns></returns>
    public override object Clone()
      {
      var newOne = new ShapeGear();
      newOne.CopyMember( this );
      return newOne;
      }

    /// <summary>
    /// 等しいかどうか。uniqueを除いて比較します。
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals( object obj )
      {
      // Only objects of exactly the same type are compared through equals_impl.
      if( ( obj == null ) || ( this.GetType() != obj.GetType() ) )
        {
        return false;
        }
      return equals_impl( obj );
      }

    public override int GetHashCode() { return base.GetHashCode(); }
    }
  }
