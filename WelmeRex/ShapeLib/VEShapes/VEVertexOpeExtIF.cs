/*
 * Small holder interfaces, each exposing one readable and writable parameter object, so code can
 * reach a part's text, size, rotation, radius or import-size settings by testing for the
 * interface.
 */
namespace WelmeRex.ShapeLib.VEShapes
{
    using ShapeLib.VEShapeCommons;
    using StdLib.BaseUtil;

    public interface ITextParamHolder
    {
        VETextParameter TextParam
        {
            get;
            set;
        }
    }

    public interface IEdgeSizeParamHolder
    {
        VEEdgeSizeParameter SizeParam
        {
            get;
            set;
        }
    }

    public interface IEdgeRotationParamHolder
    {
        VEEdgeRotationParameter RotationParam
        {
            get;
            set;
        }
    }

    public interface IEdgeRadiusParamHolder
    {
        VEEdgeRadiusParameter RadiusParam
        {
            get;
            set;
        }
    }

    public interface IEdgeImportSizeParamHolder
    {
        VEEdgeImportSizeParameter ImportSizeParam
        {
            get;
            set;
        }
    }
}
