/*
 * Lets a Dictionary survive Unity serialization by copying its entries into parallel key and value
 * arrays before saving, then rebuilding the entries from those arrays after loading.
 */
using System.Collections.Generic;
using UnityEngine;


public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver {
	[SerializeField]
	TKey[] m_keys;
	[SerializeField]
	TValue[] m_values;

	public SerializableDictionary() { }
	public SerializableDictionary(IDictionary<TKey, TValue> dict) : base(dict.Count) {
		foreach (var kvp in dict) {
			this[kvp.Key] = kvp.Value;
		}
	}
	public void CopyFrom(IDictionary<TKey, TValue> dict) {
		Clear();
		foreach (var kvp in dict) {
			this[kvp.Key] = kvp.Value;
		}
	}
	public void OnAfterDeserialize() {
		// Rebuilds only when both arrays exist with equal lengths; otherwise the current entries
		// stay. A repeated key keeps its last value.
		if (m_keys != null && m_values != null && m_keys.Length == m_values.Length) {
			Clear();
			var n = m_keys.Length;
			for (int i = 0; i < n; ++i) {
				this[m_keys[i]] = m_values[i];
			}
			m_keys = null;
			m_values = null;
		}
	}
	public void OnBeforeSerialize() {
		var n = Count;
		m_keys = new TKey[n];
		m_values = new TValue[n];
		var i = 0;
		foreach (var kvp in this) {
			m_keys[i] = kvp.Key;
			m_values[i] = kvp.Value;
			++i;
		}
	}
}
