using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public static class ListExtension {

	public static void AddUnique<T>(this List<T> list, T item){
		if (!list.Contains (item))
			list.Add (item);
	}

	/// <summary>
	/// Skips null, and destroyed objects, which Unity's == treats as null.
	/// </summary>
	public static void AddNonNull<T>(this List<T> list, T item) where T : Object {
		if (item != null)
			list.Add (item);
	}

	/// <summary>
	/// Removes and returns the first item.
	/// </summary>
	public static T Shift<T>(this List<T> list){
		T item = list [0];
		list.RemoveAt (0);
		return item;
	}

	/// <summary>
	/// Removes and returns the last item.
	/// </summary>
	public static T Pop<T>(this List<T> list){
		T item = list.last ();
		list.RemoveAt (list.Count - 1);
		return item;
	}

	public static T last<T>(this List<T> list){
		return list [list.Count - 1];
	}

	public static T GetRandom<T>(this List<T> list){
		return list [Random.Range (0, list.Count)];
	}

	public static string Join<T>(this List<T> list, string separator, System.Func<T, string> selector){
		return string.Join (separator, list.Select (selector));
	}
}
