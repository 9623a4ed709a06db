using System;
using System.Text;

namespace java.lang
{
	/// <summary>
	/// Mutable character sequence over a StringBuilder. A buffer made with a length starts with
	/// exactly that capacity, which callers read as the largest input length.
	/// </summary>
	public class StringBuffer : Object
	{
		private StringBuilder m_builder;

		public StringBuffer(int length)
		{
			m_builder = new StringBuilder(length);
		}

		public StringBuffer(String str)
		{
			m_builder = new StringBuilder(str.m_string);
		}

		public StringBuffer append(String str)
		{
			// A null string appends "null", as in Java.
			m_builder.Append(str == null ? "null" : str.m_string);
			return this;
		}

		public StringBuffer append(char c)
		{
			m_builder.Append(c);
			return this;
		}

		public StringBuffer append(int i)
		{
			m_builder.Append(i);
			return this;
		}

		public int capacity()
		{
			return m_builder.Capacity;
		}

		public StringBuffer deleteCharAt(int index)
		{
			m_builder.Remove(index, 1);
			return this;
		}

		/// <summary>
		/// srcEnd is exclusive, as in String.getChars.
		/// </summary>
		public void getChars(int srcBegin, int srcEnd, char[] dst, int dstBegin)
		{
			m_builder.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);
		}

		public StringBuffer insert(int offset, char c)
		{
			m_builder.Insert(offset, c);
			return this;
		}

		public StringBuffer insert(int offset, String str)
		{
			m_builder.Insert(offset, str == null ? "null" : str.m_string);
			return this;
		}

		public int length()
		{
			return m_builder.Length;
		}

		public void setCharAt(int index, char ch)
		{
			m_builder[index] = ch;
		}

		public override String toString()
		{
			return new String(m_builder.ToString());
		}
	}
}
