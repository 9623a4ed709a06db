namespace com.welbetix.blue
{
	using System;

	using java.io;

	/// <summary>
	/// Adapts a System.IO.Stream to the Java OutputStream calls.
	/// </summary>
	internal class SystemOutputStream : OutputStream
	{
		private System.IO.Stream m_stream;

		internal SystemOutputStream(System.IO.Stream stream)
		{
			m_stream = stream;
		}

		public override void write(int b)
		{
			// Only the low eight bits are written, as the Java write(int) contract says.
			m_stream.WriteByte((byte)b);
		}

		public override void write(sbyte[] b, int off, int len)
		{
			byte[] buffer = new byte[len];
			System.Buffer.BlockCopy(b, off, buffer, 0, len);
			m_stream.Write(buffer, 0, len);
		}

		public override void flush()
		{
			m_stream.Flush();
		}

		/// <summary>
		/// Closing twice does nothing, as for SystemInputStream.
		/// </summary>
		public override void close()
		{
			if (m_stream != null)
				m_stream.Close();
			m_stream = null;
		}
	}
}
