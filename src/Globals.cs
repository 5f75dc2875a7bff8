namespace QuadeVo
{
    internal sealed partial class Globals
    {
        internal static QuadeVo QuadeVo;
    }
}
