/*
 * Groups three values of any types into one reference object; the constructor sets them and
 * Member1 to Member3 read them back.
 */
namespace WelmeRex.StdLib.BaseUtil
{
    /// <summary>
    /// Three values carried together.
    /// </summary>
    public class Pack3<T1, T2, T3>
    {
        public Pack3(T1 m1, T2 m2, T3 m3)
        {
            Member1 = m1;
            Member2 = m2;
            Member3 = m3;
        }

        public T1 Member1 { get; private set; }

        public T2 Member2 { get; private set; }

        public T3 Member3 { get; private set; }
    }
}
