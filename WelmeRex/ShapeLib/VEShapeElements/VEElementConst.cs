/*
 * Holds two numeric enums: ElementTypes, whose values are grouped in bands of hundreds (200s
 * position, 300s rotation, 400 and 401 size, then 410, 420 and 430), and VertIdxFeats, numbered 0
 * to 3.
 */
namespace WelmeRex.ShapeLib.VEShapeElements
{
    public static class VEElementConst
    {
        public enum ElementTypes
        {
            Unknown = 0,

            IndexPosition = 100,

            PositionP1 = 200,
            PositionP2Center = 201,
            PositionP2Sce = 202,
            PositionP2Ratio = 203,


            RotationFix = 300,
            RotationP2 = 301,
            RotationRef = 302,
            RotationP2Idx = 303,
            RotationRefIdx = 304,

            SizeDist = 400,
            SizeWH = 401,

            Align = 410,
            Margin = 420,
            Enclose = 430,
            
            /// <summary>
            /// These two terms sit far above every other band.
            /// </summary>
            ElementTypeTerm1 = 10000,
            ElementTypeTerm2 = 20000
        }
        public enum VertIdxFeats
        {
            Pos1Index = 0,
            Pos2Ratio = 1,
            Pos2Index = 2,
            Pos1RotateIndex = 3
        }
    }
}
