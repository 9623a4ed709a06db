/*
 * Abstract byte sink whose array writes fall back to one write(int) call per byte, from off up to
 * off+len-1. Its close and flush do nothing unless overridden.
 */
using System;

namespace java.io
{
	public abstract class OutputStream : java.lang.Object
	{
		public abstract void write(int b);

		public OutputStream()
		{
		}

		public virtual void close()
		{
		}

		public virtual void flush()
		{
		}

		public virtual void write(sbyte[] b)
		{
			write(b, 0, b.Length);
		}

		public virtual void write(sbyte[] b, int off, int len)
		{
			for(int i = off; i < off+len; i++)
			{
				write(b[i]);
			}
		}
	}
}
