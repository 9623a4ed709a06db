using System;

namespace java.io
{
	/// <summary>
	/// Collects written bytes in an array that doubles in size when full.
	/// </summary>
	public class ByteArrayOutputStream : OutputStream
	{
		protected sbyte[] m_buf;
		protected int m_count;

		public ByteArrayOutputStream() : this(32)
		{
		}

		public ByteArrayOutputStream(int size)
		{
			m_buf = new sbyte[size];
		}

		public override void write(int b)
		{
			if (m_count == m_buf.Length)
				Array.Resize(ref m_buf, Math.Max(16, m_buf.Length * 2));
			m_buf[m_count++] = (sbyte)b;
		}

		public int size()
		{
			return m_count;
		}

		/// <summary>
		/// Returns a copy of the bytes written so far.
		/// </summary>
		public sbyte[] toByteArray()
		{
			sbyte[] bytes = new sbyte[m_count];
			Array.Copy(m_buf, bytes, m_count);
			return bytes;
		}
	}
}
