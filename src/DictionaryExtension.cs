using System.Collections.Generic;

public static class DictionaryExtension {

	public delegate T OnNew<T>();

	/// <summary>
	/// Adds onNew() first where the key is missing.
	/// </summary>
	public static V GetOrSet<K, V>(this Dictionary<K, V> dictionary, K key, OnNew<V> onNew){
		if (!dictionary.ContainsKey (key))
			dictionary.Add (key, onNew ());
		return dictionary [key];
	}

	public static void SetGuaranteed<K, V>(this Dictionary<K, V> dictionary, K key, V value){
		dictionary [key] = value;
	}
}
