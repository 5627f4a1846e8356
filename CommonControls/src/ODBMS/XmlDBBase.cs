/*
 * Base class for objects kept in an XML object store. Each instance gets a fresh GUID identity
 * when constructed, and its save, delete and search calls all forward to the static XmlDBState.
 * Node holds an XmlNode kept out of both binary and XML serialization.
 */
namespace CommonControls.ODBMS {
	using System;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System.Xml;

	[Serializable]
	public class XmlDBBase : IXmlDBSerializable {
		public XmlDBBase( ) {
			Identity = Guid.NewGuid( );
		}

		[NonSerialized]
		XmlNode node;

		public void Delete( ) {
			Delete( false );
		}
		
		public void Delete( bool deep ) {
			XmlDBState.Delete( this, deep );
		}

		public void Save( ) {
			// The parameterless overloads save with data persisted and delete shallowly.
			Save( true );
		}

		public void Save( bool persistData ) {
			XmlDBState.SaveObject( this, persistData );
		}

		public static List<DynamicType> Search<DynamicType>( System.Predicate<DynamicType> searchFunction ) where DynamicType : IXmlDBSerializable {
			return XmlDBState.Search<DynamicType>( searchFunction );
		}

		public static List<DynamicType> Search<DynamicType>( string query ) where DynamicType : IXmlDBSerializable {
			return XmlDBState.Search<DynamicType>( query );
		}

		public static DynamicType GetSingle<DynamicType>( System.Predicate<DynamicType> searchFunction ) where DynamicType : IXmlDBSerializable {
			List<DynamicType> query = XmlDBState.Search<DynamicType>( searchFunction );

			if ( query.Count > 0 ) {
				return query[0];
			}

			// With no match this returns null for reference types and the zero value for value
			// types.
			return default(DynamicType);
		}

		public System.Guid Identity {
			get;
			set;
		}

		[XmlIgnore]
		public XmlNode Node {
			get {
				return node;
			}
			set {
				node = value;
			}
		}
	}
}
