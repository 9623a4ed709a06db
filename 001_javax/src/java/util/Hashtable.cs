/*
 * Gives a Java-style Hashtable by delegating to System.Collections.Hashtable. Values are returned
 * as objects, and keys and values are walked through Enumeration objects built on the .NET
 * dictionary enumerator. Only put wraps .NET strings as java.lang.String. get, containsKey and
 * remove pass the key through as given.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace java.util
{
    public class Hashtable : java.lang.Object
    {
        private System.Collections.Hashtable m_hashtable;

        public Hashtable()
        {
            // Capacity 16 and load factor 0.75 are used for the default table.
            m_hashtable = new System.Collections.Hashtable(16, 0.75f);
        }

        public Hashtable(int initialCapacity)
        {
            m_hashtable = new System.Collections.Hashtable(initialCapacity, 0.75f);
        }

        public void clear()
        {
            m_hashtable.Clear();
        }

        public bool contains(object value)
        {
            // ContainsValue does a linear scan over all entries.
            return m_hashtable.ContainsValue(value);
        }

        public bool containsKey(object key)
        {
            return m_hashtable.ContainsKey(key);
        }

        public Enumeration elements()
        {
            return new ValueEnumeration(m_hashtable.GetEnumerator());
        }

        public object get(object key)
        {
            // The .NET indexer returns null for a missing key, so get does too.
            return m_hashtable[key];
        }

        public bool isEmpty()
        {
            return m_hashtable.Count == 0;
        }

        public Enumeration keys()
        {
            return new KeyEnumeration(m_hashtable.GetEnumerator());
        }

        public object put(object key, object value)
        {
			// we need to wrap the object in order to provide them with the interface they use in the JM
			if (key is string)
				key = new java.lang.String ((string) key);
			if (value is string)
				value = new java.lang.String((string) value);
            // The old value is read first so put can return it, or null when the key was new.
            // Remove followed by Add replaces the entry without Add throwing on a duplicate key. A
            // null key throws ArgumentNullException.
            object res = m_hashtable[key];
            m_hashtable.Remove(key);
            m_hashtable.Add(key, value);
            return res;
        }

        protected void rehash()
        {
        }

        public object remove(object key)
        {
            // Returns null when the key is absent. Remove on a missing key does nothing.
            object res = m_hashtable[key];
            m_hashtable.Remove(key);
            return res;
        }

        public int size()
        {
            return m_hashtable.Count;
        }

        public override java.lang.String toString()
        {
            return new java.lang.String(m_hashtable.ToString());
        }

        private class KeyEnumeration : Enumeration
        {
            private IDictionaryEnumerator m_enumerator;

            private bool m_hasMore;

            public KeyEnumeration(IDictionaryEnumerator enumerator)
            {
                m_enumerator = enumerator;
                // Advanced once here so hasMoreElements can report whether a current entry exists
                // before the first nextElement.
                m_hasMore = m_enumerator.MoveNext();
            }

            public bool hasMoreElements()
            {
                return m_hasMore;
            }

            public object nextElement()
            {
                // Reads the current key and then advances. A call after the last element throws
                // from the enumerator, and changing the table while enumerating makes MoveNext
                // throw.
                object res = m_enumerator.Key;
                m_hasMore = m_enumerator.MoveNext();
                return res;
            }
        }

        private class ValueEnumeration : Enumeration
        {
            private IDictionaryEnumerator m_enumerator;

            private bool m_hasMore;

            public ValueEnumeration(IDictionaryEnumerator enumerator)
            {
                m_enumerator = enumerator;
                m_hasMore = m_enumerator.MoveNext();
            }

            public bool hasMoreElements()
            {
                return m_hasMore;
            }

            public object nextElement()
            {
                // Same read-then-advance pattern as KeyEnumeration, but returns the entry's value.
                object res = m_enumerator.Value;
                m_hasMore = m_enumerator.MoveNext();
				return res;
            }
        }
    }
}
