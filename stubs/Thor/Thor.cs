// Stand-in: the Thor namespace, which two game files import; nothing in it is used.
// A namespace exists in an assembly only through a type, hence the empty class.
namespace Thor
{
    public static class ThorNamespace { }
}
