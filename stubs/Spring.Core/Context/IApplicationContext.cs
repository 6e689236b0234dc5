// Stand-in for Spring.NET (Spring.Core): only the members that CuteProxyClient calls.
namespace Spring.Context
{
    public interface IApplicationContext
    {
        object GetObject(string name);
    }
}
