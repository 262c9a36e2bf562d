/*
 * A string-keyed collection of report selection criteria built on DictionaryBase. Its hooks reject
 * any key that is not exactly a string and any value whose exact runtime type is not BlRepSelCrit.
 * GetSelectionFormula joins each criterion's expanded text with " and " into one formula. The
 * order follows the enumeration of the underlying Hashtable, not insertion order.
 */
using System;
using System.Collections;
using LORROLIO.Support.BusinessLayer;
using System.Text;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlRepSelCrits.
	/// </summary>
	public class BlRepSelCrits : DictionaryBase
	{
		public BlRepSelCrits() {}

		// Indexer : Default property
		public BlRepSelCrit this[string key] 
		{
			get 
			{	
				// A key that is not present gives null here, not an exception, because the
				// underlying Hashtable returns null for missing keys.
				return (BlRepSelCrit)Dictionary[key]; 
			}
			set 
			{ 
				Dictionary[key] = value; 
			} 
		}

		public ICollection Keys
		{
			get { return Dictionary.Keys; }
		}
 
		public ICollection Values
		{
			get { return Dictionary.Values; }
		}

		#region Methods

		/// <summary>
		/// Adding a key that is already present throws from the underlying Hashtable. Use the
		/// indexer to replace an entry.
		/// </summary>
		public void Add(string key, BlRepSelCrit value)
		{
			Dictionary.Add(key, value);
		}

		public bool Contains(string key)
		{
			return Dictionary.Contains(key);
		}

		public void Remove(string key)
		{
			Dictionary.Remove(key);
		}

		#endregion // Methods


		#region Hooks

		protected override void OnInsert(Object key, Object value)
		{
			// The test compares exact runtime types, so a subclass of BlRepSelCrit is rejected
			// too. A null key or value fails at GetType with a NullReferenceException.
			if(key.GetType() != System.Type.GetType("System.String")) {
				throw new ArgumentException("key must be of type string", "key");
			}
			string strKey = (string)key;

			if(value.GetType() != System.Type.GetType("StoreManApp.BusinessLayer.BlRepSelCrit")) {
				throw new ArgumentException("value must be of type BlRepSelCrit", "value");
			}
		}

		protected override void OnRemove(Object key, Object value)
		{
			if(key.GetType() != System.Type.GetType("System.String")) {
				throw new ArgumentException("key must be of type string", "key");
			}
		}

		protected override void OnSet(Object key, Object oldValue, Object newValue)
		{
			if(key.GetType() != System.Type.GetType("System.String")) {
				throw new ArgumentException("key must be of type string", "key");
			}
			string strKey = (string)key;

			if(newValue.GetType() != System.Type.GetType("StoreManApp.BusinessLayer.BlRepSelCrit")) {
				throw new ArgumentException("value must be of type BlRepSelCrit", "newValue");
			}
		}

		/// <summary>
		/// DictionaryBase calls OnValidate before OnInsert and before OnSet, so Add and the indexer
		/// setter check the key and value twice.
		/// </summary>
		protected override void OnValidate(Object key, Object value)
		{
			if(key.GetType() != System.Type.GetType("System.String")) {
				throw new ArgumentException("key must be of type string", "key");
			}
			string strKey = (string)key;

			if(value.GetType() != System.Type.GetType("StoreManApp.BusinessLayer.BlRepSelCrit")) {
				throw new ArgumentException("value must be of type BlRepSelCrit", "value");
			}
		}

			
		#endregion

		/// <summary>
		/// An empty collection gives an empty string. Example: two criteria that expand to A and B
		/// give "A and B".
		/// </summary>
		public string GetSelectionFormula() {
			StringBuilder sbSelectFormula = new StringBuilder();

			foreach (DictionaryEntry de in this) {
				if (sbSelectFormula.Length > 0) {
					sbSelectFormula.Append(" and ");
				}

				sbSelectFormula.Append(this[de.Key.ToString()].GetExpanded());
			}

			return sbSelectFormula.ToString();
		}
	}
}
