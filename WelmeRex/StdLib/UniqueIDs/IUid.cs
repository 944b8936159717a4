/*
 * Gives objects a read-write ID, which UidStringTool checks for uniqueness.
 */
namespace WelmeRex.StdLib.UniqueIDs
{
    public interface IUid<T>
    {
        T Uid { get; set; }
    }
}
