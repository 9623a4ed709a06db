using System;

namespace java.io
{
	/// <summary>
	/// Prints text as UTF-8 lines. A stream made without an output (as System.out and System.err
	/// are) prints to the process's standard output.
	/// </summary>
	public class PrintStream : OutputStream
	{
		private OutputStream m_out;

		public PrintStream(OutputStream output)
		{
			m_out = output ?? new com.welbetix.blue.SystemOutputStream(Console.OpenStandardOutput());
		}

		public override void write(int b)
		{
			m_out.write(b);
		}

		public override void flush()
		{
			m_out.flush();
		}

		public void println(java.lang.String s)
		{
			write(s == null ? new java.lang.String("null").getBytes() : s.getBytes());
			write('\n');
			flush();
		}
	}
}
