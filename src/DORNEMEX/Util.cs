/*
 * Small generic helpers: a no-op that accepts any value, an in-place swap of two variables, and
 * functions that return fixed boolean values.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DORNEMEX {
	public static class Util {
		public static void Ignore<T>( T foo ) {
			return;
		}

		public static void Swap<T>( ref T a, ref T b ) {
			T temp = a;
			a = b;
			b = temp;
		}

		public static bool AlwaysFalse() {
			return false;
		}

		public static bool AlwaysTrue() {
			return true;
		}

		public static bool ThisPlatformDoesNotLikeForwardSlashesInPathsForFileLib() {
			return true;
		}
	}
}
