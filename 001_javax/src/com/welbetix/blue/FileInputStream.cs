/*
 * Adapts a read-only FileStream to the java.io.InputStream API. The constructor opens the named
 * file for reading and lets other readers share it, the read methods pull bytes straight from that
 * stream, and getInternalStream hands the same FileStream to code that needs the .NET stream.
 * close must be the last call, because it clears the field that every other member uses.
 */
using System;
using System.IO;

using java.io;

namespace com.welbetix.blue
{
	[Obsolete("Refactor to use the more general SystemInputStream instead")]
    class FileInputStream : InputStream
    {
        private FileStream m_fileStream = null ;

        internal FileInputStream(string fileName)
        {
            m_fileStream = new FileStream(fileName,
                                                  System.IO.FileMode.Open,
                                                  System.IO.FileAccess.Read,
                                                  System.IO.FileShare.Read);
        }

        public override int read()
        {
            return (m_fileStream.ReadByte());
        }

        public override int read(sbyte[] b)
        {
            return this.read(b, 0, b.Length);
        }

        /// <summary>
        /// FileStream only fills byte[], while callers pass sbyte[], so the bytes go through a
        /// temporary array. A zero or negative len returns 0 without touching the file, and a read
        /// of zero bytes is reported as -1 for end of file.
        /// </summary>
        public override int read(sbyte[] b, int off, int len)
        {
            if (len <= 0)
                return 0;
            else
            {
                byte[] temp = new byte[len];
                int result = m_fileStream.Read(temp, 0, len);
                
            if (result > 0)
            {
                // BlockCopy copies raw bytes, so a value such as 200 arrives in b as -56, just as
                // a Java byte would.
                System.Buffer.BlockCopy(temp, 0, b, off, result);
                return result;
            }
            else
                return -1;//EOF
            }
        }

        public override void close()
        {
            m_fileStream.Close();
            m_fileStream=null;
        }

        internal override System.IO.Stream getInternalStream()
        {
            return (m_fileStream);
        }
  }

}
