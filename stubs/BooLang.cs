// Stand-in for Boo.Lang: its List<T>, over the framework's list. Not Boo's code.
namespace Boo.Lang
{
    public class List<T> : System.Collections.Generic.List<T>
    {
    }
}
