/*
 * Adapts a .NET stream to the java.io InputStream contract, copying unsigned bytes into signed
 * arrays and mapping end of stream to -1. FromFile qualifies the path and opens the file read-only
 * while letting others read it.
 */
namespace com.welbetix.blue
{
	using System;

	using java.io;

	internal class SystemInputStream : InputStream
	{
		private System.IO.Stream m_stream;

		internal static SystemInputStream FromFile(string name)
		{
			return new SystemInputStream(new System.IO.FileStream(java.lang.TransXUtils.qualifyPath(name), System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read));
		}

		internal SystemInputStream(System.IO.Stream stream)
		{
			m_stream = stream;
		}

		public override int read()
		{
			return m_stream.ReadByte();
		}

		public override int read(sbyte[] b)
		{
			return read(b, 0, b.Length);
		}

		public override int read(sbyte[] b, int off, int len)
		{
			// A non-positive length returns 0 without touching the stream; a stream read of 0
			// bytes means end of data and becomes -1.
			if (len > 0)
			{
				byte[] buffer = new byte[len];
				int n = m_stream.Read(buffer, 0, len);

				if (n > 0)
				{
					// BlockCopy copies raw bytes, so a byte of 255 arrives as -1 in the sbyte
					// array.
					System.Buffer.BlockCopy(buffer, 0, b, off, n);

					return n;
				}
				else
				{
					return -1;
				}
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Closing twice does nothing: an HTTP connection closes its stream again when it is
		/// closed itself.
		/// </summary>
		public override void close()
		{
			if (m_stream != null)
				m_stream.Close();
			m_stream = null;
		}

		internal override System.IO.Stream getInternalStream()
		{
			return m_stream;
		}
	}
}
