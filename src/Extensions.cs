/*
 * Removes and returns a list's last item; an empty list throws.
 */
using System.Collections.Generic;

public static class Extensions {
	public static T Pop<T>(this List<T> list) {
		var result = list[list.Count - 1];
		list.RemoveAt(list.Count - 1);
		return result;
	}
}
