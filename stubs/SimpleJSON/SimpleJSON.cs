/*
 * Stand-in for the SimpleJSON namespace: Coin.cs, _main.cs and _test.cs import it and call nothing
 * in it, and no package of that name is served. A namespace needs a type to exist, so it holds one
 * empty class.
 */
namespace SimpleJSON
{
    internal static class JSON { }
}
