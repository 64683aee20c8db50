// Stand-in for Mono.Android's Java.Interop namespace, which the bindings import; nothing in it is called.
namespace Java.Interop
{
	static class Namespace
	{
	}
}
