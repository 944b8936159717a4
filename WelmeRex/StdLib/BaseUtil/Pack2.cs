namespace WelmeRex.StdLib.BaseUtil
{
    /// <summary>
    /// Two values carried together. A reference type, so a method can return null for "nothing".
    /// </summary>
    public class Pack2<T1, T2>
    {
        public Pack2(T1 m1, T2 m2)
        {
            Member1 = m1;
            Member2 = m2;
        }

        public T1 Member1 { get; private set; }

        public T2 Member2 { get; private set; }
    }
}
