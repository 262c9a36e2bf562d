using System;
using System.Collections;
using System.Collections.Specialized;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Contains a collection of BusParam business objects
	/// represented by a NameObjectCollection.
	/// </summary>
	[Serializable]
	public class BusParamCollection : NameObjectCollectionBase
	{
		// internal variables
		private DictionaryEntry _de = new DictionaryEntry();

		/// <summary>
		/// Constructor to call NameObjectCollectionBase constructor
		/// </summary>
		public BusParamCollection()
		{}


		public BusParamCollection(IDictionary d, bool bReadOnly)
		{
		
			foreach (DictionaryEntry de in d)
			{ 
				this.BaseAdd((string)de.Key, de.Value);
		
			}
			this.IsReadOnly = bReadOnly;
		}



		/// <summary>
		/// Accessor to return the key name and BusParam object in a DictionaryEntry
		/// object given the index
		/// </summary>
		public DictionaryEntry this [ int index ] 
		{
			get 
			{
				_de.Key		= this.BaseGetKey( index );
				_de.Value	= this.BaseGet( index );
				return _de;
			}
		}

		/// <summary>
		/// Accessor to set and retrieve BusParam objects based on their name
		/// </summary>
		public BlBusParam this[ string key ]
		{
			get { return (BlBusParam) this.BaseGet(key);}
			set {this.BaseSet( key, value ); }
		}

		/// <summary>
		/// Accessor to return all the keys to the BusParam collection
		/// as a String array
		/// </summary>
		public String[] AllKeys
		{
			get { return this.BaseGetAllKeys(); }
		}

		/// <summary>
		/// Accessor to return all the BusParam objects in the collection
		/// as an Array
		/// </summary>
		public Object[] AllValues
		{
			get{ return this.BaseGetAllValues(); }
		}

		/// <summary>
		/// Boolean method to indicate whether there are keys in the
		/// collection.  This can be used to see whether the collection
		/// contains any BusParam objects.
		/// </summary>
		public bool HasKeys
		{
			get { return this.BaseHasKeys(); }
		}

		/// <summary>
		/// Method to add a BusParam object to a collection.  The add method
		/// requies the name to be used to store the object, and the BusParam object
		/// itself as arguments.
		/// </summary>
		/// <param name="key">Name to be used when storing the object</param>
		/// <param name="value">BusParam object being stored</param>
		public void Add( string key, BlBusParam value )
		{
			this.BaseAdd( key, value );
		}

		/// <summary>
		/// Allows a BusParam object to be removed from the collection based
		/// on its name
		/// </summary>
		/// <param name="key">The name of the object being removed</param>
		public void Remove( string key)
		{
			this.BaseRemove( key );
		}

		/// <summary>
		/// Allows a BusParam object to be removed from the collection based
		/// on its index position in the collection
		/// </summary>
		/// <param name="index">The index position of the BusParam object to be removed</param>
		public void Remove( int index )
		{
			this.BaseRemoveAt( index );
		}

		/// <summary>
		/// Clears the collection of its contents
		/// </summary>
		public void Clear()
		{
			this.BaseClear();
		}





	}
}
