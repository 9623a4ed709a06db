/*
 * Streams bytes from a caller-supplied sbyte array, from a start offset up to the end index
 * m_count. A single mark records a position that reset returns to.
 */
using System;

namespace java.io
{
    public class ByteArrayInputStream : InputStream
    {
        protected sbyte[] m_buf;  /* container of bytes to stream */
        protected int m_count;	/* bytes available, offset + length */
        protected int m_mark;     /* start of mark position */
        protected int m_pos;      /* current stream position */

        public ByteArrayInputStream(sbyte[] buf)
            : this(buf, 0, buf.Length) {
        }
        public ByteArrayInputStream(sbyte[] buf, int offset, int length) {
            m_buf = buf;
            // m_count is an end index, not a length. Offset 4 and length 10 give m_count 14, and
            // reads stop there.
            m_count = offset + length;
            m_pos = offset;
            m_mark = m_pos;
        }
        public override int available() {
            return m_count - m_pos;
        }
        public override void close() {
        }
        public override void mark(int readAheadLimit) {
            m_mark = m_pos;
        }
        public override bool markSupported() {
            return true;
        }
        public override int read() {
            // Masking with 0xff turns a signed byte such as -1 into 255, so -1 only ever signals
            // end of data.
            return (m_pos < m_count) ? (m_buf[m_pos++] & 0xff) : -1;
        }
        public override int read(sbyte[] b, int off, int len) {
            int n = Math.Min(len, (m_count - m_pos));
            if (n > 0) {
                Array.Copy(m_buf, m_pos, b, off, n);
                m_pos += n;
                return n;
            }
            // Returns -1 both at end of data and when len is zero or negative.
            return -1;
        }
        public override void reset() {
            m_pos = m_mark;
        }
        public override long skip(long n) {
            // Clamps to the bytes left, and a negative n becomes zero, so the position never moves
            // backward.
            int tmp = (int)Math.Min(n, (long)(m_count - m_pos));
            if (tmp < 0) {
                tmp = 0;
            }
            m_pos += tmp;
            return tmp;
        }
    }
}
