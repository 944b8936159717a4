namespace WelmeRex.StdLib.BaseUtil
{
    public interface ICopyMember
    {
        /// <summary>
        /// Copies every member of src into this object. Returns false when src is not of a type
        /// this object can copy from.
        /// </summary>
        bool CopyMember(object src);
    }
}
