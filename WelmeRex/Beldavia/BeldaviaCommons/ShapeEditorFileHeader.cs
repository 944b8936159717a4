/*
 * Gives the CustomFileHeader base fixed identity values for this format: a system name, a custom
 * name and version number 1, each a constant returned on every read.
 */
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.Beldavia.BeldaviaCommons
{
    public class ShapeEditorFileHeader : CustomFileHeader
    {
        public ShapeEditorFileHeader()
        {
        }

        public override string SystemName
        {
            get { return "ShapeEditor"; }
        }

        public override string CustomName
        {
            get { return "Generic"; }
        }

        public override int VerID
        {
            get { return 1; }
        }
    }
}
