using System.Collections.Generic;
using System.Linq;

namespace PlaylistCopy.Extensions
{
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Runs the query once and keeps its items; null gives an empty list.
		/// </summary>
		public static IList<T> SafeEvaluate<T>(this IEnumerable<T> source)
		{
			return source == null ? new List<T>() : source.ToList();
		}

		/// <summary>
		/// An open-file filter from extensions without their dot: "pls" gives "*.pls|*.pls".
		/// </summary>
		public static string ToDialogFilterExpression(this IEnumerable<string> extensions)
		{
			var patterns = string.Join(";", extensions.Select(extension => "*." + extension));

			return patterns + "|" + patterns;
		}
	}
}
