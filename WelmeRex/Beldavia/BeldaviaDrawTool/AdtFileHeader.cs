/*
 * Identifies this tool's document files by system name, custom name and version 2. FileSave writes
 * these values, and FileOpen checks them.
 */
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	public class AdtFileHeader : CustomFileHeader
	{
        public AdtFileHeader()
		{
		}

		public override string SystemName 
        {
            get { return "BeldaviaDrawTool"; }
        }


        public override string CustomName 
		{ 
			get{ return "Generic"; } 
		}

        public override int VerID
        {
            get { return 2; }
        }
    }
}
