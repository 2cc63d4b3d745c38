// Stand-in for Boo's runtime (Boo.Lang.Runtime.RuntimeServices), whose package is not served: the one
// operator the speed meter calls, string plus object as string concatenation.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}
	}
}
