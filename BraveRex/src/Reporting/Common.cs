/*
 * Represents a single HTML tag as a start or end element with a name and a set of string
 * attributes with unique names. Enumerating the element yields each attribute as a name/value Pair
 * built from the internal dictionary. Attributes can be added three ways that differ on
 * duplicates: AddAttribute throws, while the indexer setter adds or overwrites. The Attributes
 * property exposes that same live dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BraveRex.Reporting
{
	public struct Pair<T, K>
	{
		private T _first;

		private K _second;

		public T First
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _first;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_first = value;
			}
		}

		public K Second
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _second;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_second = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Pair(T first, K second)
		{
			// Zeroing the struct first assigns every field, which a struct constructor requires
			// before it may call the First and Second property setters.
			this = default(Pair<T, K>);
			First = first;
			Second = second;
		}
	}

	public class HTMLElement : IEnumerable<Pair<string, string>>, IEnumerable
	{
		public enum eElementType
		{
			etStart = 0,
			etEnd = 1
		}

		private Dictionary<string, string> _attributes;

		private eElementType _type;

		private string _name;

		public eElementType Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _type;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_type = value;
			}
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_name = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddAttribute(string name, string value)
		{
			// Dictionary.Add throws ArgumentException if the name already exists, unlike the
			// indexer setter, which overwrites.
			_attributes.Add(name, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HTMLElement(string name)
			: this(name, isStartElement: true)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HTMLElement(string name, bool isStartElement)
		{
			_attributes = new Dictionary<string, string>();
			Name = name;
			// For example, passing true gives etStart, so IsStartElement is true; the one-argument
			// constructor always passes true.
			Type = (isStartElement ? eElementType.etStart : eElementType.etEnd);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerator<Pair<string, string>> GetEnumerator()
		{
			foreach (string key in _attributes.Keys)
			{
				// Each attribute is looked up again by key. Changing the dictionary
				// mid-enumeration makes the next step throw InvalidOperationException.
				yield return new Pair<string, string>(key, _attributes[key]);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public string this[string name]
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// A missing name reads as null instead of throwing, so it looks the same as an
				// attribute stored with a null value.
				string result = null;
				if (_attributes.ContainsKey(name))
				{
					result = _attributes[name];
				}
				return result;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Adds the name if it is new and replaces its value otherwise, so repeated writes
				// never throw.
				if (!_attributes.ContainsKey(name))
				{
					_attributes.Add(name, value);
				}
				else
				{
					_attributes[name] = value;
				}
			}
		}

		public bool IsStartElement
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Type == eElementType.etStart;
			}
		}

		public bool IsEndElement
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Type == eElementType.etEnd;
			}
		}

		public bool HasAttributes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _attributes.Count > 0;
			}
		}

		public Dictionary<string, string> Attributes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The caller gets the internal dictionary itself, so edits made through it change
				// this element.
				return _attributes;
			}
		}
	}
}
