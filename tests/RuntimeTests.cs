/*
 * Runs xUnit checks against a Java ME style runtime hosted on .NET. The areas covered are record
 * stores saved to RMS.xml next to the executable, Java data streams, drawing on mutable images and
 * reading the pixels back, PNG decoding, font metrics, HTTP through Connector against a local
 * HttpListener, array helpers, Vector equality and player states. The static constructor sets
 * MIDP.Backend before any test touches the type, so every drawing or measuring fact shares that
 * backend. S turns .NET bytes into Java signed bytes, and Read drains a Java InputStream into a
 * string.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using com.welbetix.blue;
using com.welbetix.blue.backends;
using java.io;
using java.lang;
using javax.microedition.io;
using javax.microedition.lcdui;
using javax.microedition.media;
using javax.microedition.rms;
using Xunit;
using JString = java.lang.String;

public class RuntimeTests
{
	/// <summary>
	/// Any InvalidOperationException from the assignment is swallowed, and the tests go on with
	/// whatever backend MIDP.Backend then returns.
	/// </summary>
	static RuntimeTests()
	{
		// The Windows Forms backend is the one this host chooses; it is set here so the tests do
		// not need the coredll stand-in that the choice probes for DirectDraw with.
		try { MIDP.Backend = new DotNetBackend(); } catch (InvalidOperationException) { }
	}

	/// <summary>
	/// The unchecked cast keeps the bit pattern, so 200 becomes -56 and 255 becomes -1. This lets
	/// .NET byte data be compared with the Java sbyte arrays the runtime returns.
	/// </summary>
	static sbyte[] S(byte[] b) { return Array.ConvertAll(b, x => unchecked((sbyte)x)); }

	[Fact]
	public void RecordStoreIsWrittenToRmsXmlBesideTheExeAndReadBack()
	{
		// Both sbyte extremes are included so that the base64 copy in the XML has to preserve sign
		// bits.
		sbyte[] data = { 1, -2, 3, 127, -128 };
		RecordStore rs = RecordStore.openRecordStore("runtime-test", true);
		int id = rs.addRecord(data, 0, data.Length);
		rs.closeRecordStore();

		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMS.xml"));
		XmlNode rec = doc.SelectSingleNode("/RMS/RecordStore[@name='runtime-test']/Record[@id='" + id + "']");
		// The record body is stored as base64 of its raw bytes, so decoding it and passing it
		// through S must give the original array.
		Assert.Equal(data, S(Convert.FromBase64String(rec.InnerText)));

		rs = RecordStore.openRecordStore("runtime-test", false);
		Assert.Equal(data, rs.getRecord(id));
		// Only id was added here, so id + 1 has to be rejected as an unknown record.
		Assert.Throws<InvalidRecordIDException>(() => rs.getRecordSize(id + 1));
		// The store is still open at this point, so deleting the whole store has to fail.
		Assert.Throws<RecordStoreException>(() => RecordStore.deleteRecordStore("runtime-test"));
		// A deleted record is gone from RMS.xml at once
		rs.deleteRecord(id);
		// The file is loaded again from disk so the check sees what deleteRecord wrote, not the
		// earlier in-memory copy.
		doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMS.xml"));
		Assert.Null(doc.SelectSingleNode("/RMS/RecordStore[@name='runtime-test']/Record[@id='" + id + "']"));
		rs.closeRecordStore();
		// Passing false means the store must not be created, so a name that was never opened
		// throws.
		Assert.Throws<RecordStoreNotFoundException>(() => RecordStore.openRecordStore("runtime-missing", false));
	}

	[Fact]
	public void DataStreamsRoundTrip()
	{
		ByteArrayOutputStream bytes = new ByteArrayOutputStream();
		DataOutputStream dos = new DataOutputStream(bytes);
		dos.writeInt(-123456789); dos.writeShort(-2); dos.writeLong(1L << 40); dos.writeBoolean(true);
		// writeByte keeps only the low 8 bits, so 200 reads back as -56. The writeUTF text needs
		// two-byte, three-byte and NUL sequences in modified UTF-8.
		dos.writeByte(200); dos.writeChar('\u20AC'); dos.writeUTF("A\u00e9\u20AC\0z");
		dos.close();

		DataInputStream dis = new DataInputStream(new ByteArrayInputStream(bytes.toByteArray()));
		Assert.Equal(-123456789, dis.readInt());
		Assert.Equal(-2, dis.readShort());
		Assert.Equal(1L << 40, dis.readLong());
		Assert.True(dis.readBoolean());
		Assert.Equal(-56, dis.readByte());
		Assert.Equal('\u20AC', dis.readChar());
		Assert.Equal("A\u00e9\u20AC\0z", (string)dis.readUTF());
		// Nothing should remain after the last read, which shows no write added stray bytes.
		Assert.Equal(0, dis.available());
	}

	[Fact]
	public void DataInputStreamEndsWithEofException()
	{
		// A property file is read as id byte + UTF pairs until EOFException, as Toolkit does.
		ByteArrayOutputStream bytes = new ByteArrayOutputStream();
		DataOutputStream dos = new DataOutputStream(bytes);
		dos.writeByte(10); dos.writeUTF("url");
		DataInputStream dis = new DataInputStream(new ByteArrayInputStream(bytes.toByteArray()));
		Assert.Equal(10, dis.readByte());
		Assert.Equal("url", (string)dis.readUTF());
		Assert.Throws<EOFException>(() => dis.readByte());

		// A UTF length past the end of the data.
		dis = new DataInputStream(new ByteArrayInputStream(new sbyte[] { 0, 5, 65 }));
		// The length prefix 0,5 announces five bytes, but only one follows, so the read runs out
		// of data.
		Assert.Throws<EOFException>(() => dis.readUTF());
		// The length is 2, but -61 (0xC3) opens a two-byte sequence and 65 is not a 10xxxxxx
		// continuation byte, so the data is rejected as malformed.
		Assert.Throws<UTFDataFormatException>(() => new DataInputStream(new ByteArrayInputStream(new sbyte[] { 0, 2, -61, 65 })).readUTF());
	}

	[Fact]
	public void DrawingOnAMutableImageIsReadBack()
	{
		Assert.Same(MIDP.Backend, MIDP.Backend);
		Image image = Image.createImage(20, 10);
		Graphics g = image.getGraphics();
		g.setColor(0xFF0000);
		g.fillRect(2, 2, 4, 4);
		Image blue = Image.createImage(3, 3);
		Graphics b = blue.getGraphics();
		b.setColor(0, 0, 255);
		b.fillRect(0, 0, 3, 3);
		// With BOTTOM|RIGHT, (20,10) is the bottom-right corner, so the 3 by 3 block covers x
		// 17..19 and y 7..9.
		g.drawImage(blue, 20, 10, Graphics.BOTTOM | Graphics.RIGHT);
		// With centre anchors, (10,5) becomes a top-left of (9,4), so the block covers x 9..11 and
		// y 4..6. That is why (9,4) is blue and (9,3) is not.
		g.drawImage(blue, 10, 5, Graphics.HCENTER | Graphics.VCENTER);

		int[] rgb = new int[200];
		// The scanlength is 20, so pixel (x,y) lands at index y * 20 + x.
		image.getRGB(rgb, 0, 20, 0, 0, 20, 10);
		// Pixels that were never drawn read back as 0x00FFFFFF.
		Assert.Equal(0x00FFFFFF, rgb[0]);
		Assert.Equal(unchecked((int)0xFFFF0000), rgb[2 * 20 + 2]);
		// fillRect(2,2,4,4) fills x and y from 2 to 5 inclusive, so (5,5) is red and (6,6) is
		// untouched.
		Assert.Equal(unchecked((int)0xFFFF0000), rgb[5 * 20 + 5]);
		Assert.Equal(0x00FFFFFF, rgb[6 * 20 + 6]);
		Assert.Equal(unchecked((int)0xFF0000FF), rgb[9 * 20 + 19]);
		Assert.Equal(unchecked((int)0xFF0000FF), rgb[7 * 20 + 17]);
		Assert.Equal(0x00FFFFFF, rgb[6 * 20 + 17]);
		Assert.Equal(unchecked((int)0xFF0000FF), rgb[4 * 20 + 9]);
		Assert.Equal(0x00FFFFFF, rgb[3 * 20 + 9]);

		// A 3 by 3 outline covers 4 by 4 pixels; a clip set after translate moves with it
		image = Image.createImage(20, 10);
		g = image.getGraphics();
		g.setColor(0xFF0000);
		g.drawRect(0, 0, 3, 3);
		g.translate(10, 0);
		// The clip is given in translated coordinates, so it covers x 10..11 and y 0..1. The 5 by
		// 5 fill therefore only reaches (11,1), and (12,2) stays white.
		g.setClip(0, 0, 2, 2);
		g.fillRect(0, 0, 5, 5);
		image.getRGB(rgb, 0, 20, 0, 0, 20, 10);
		Assert.Equal(unchecked((int)0xFFFF0000), rgb[3 * 20 + 3]);
		Assert.Equal(0x00FFFFFF, rgb[4 * 20 + 4]);
		Assert.Equal(unchecked((int)0xFFFF0000), rgb[1 * 20 + 11]);
		Assert.Equal(0x00FFFFFF, rgb[2 * 20 + 12]);
	}

	[Fact]
	public void ImageIsMadeFromPngBytes()
	{
		MemoryStream png = new MemoryStream();
		using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(3, 2))
		{
			bmp.SetPixel(0, 0, System.Drawing.Color.FromArgb(255, 10, 20, 30));
			bmp.SetPixel(2, 1, System.Drawing.Color.FromArgb(255, 0, 128, 0));
			bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
		}
		sbyte[] data = S(png.ToArray());
		Image image = Image.createImage(data, 0, data.Length);
		Assert.Equal(3, image.getWidth());
		Assert.Equal(2, image.getHeight());
		int[] rgb = new int[6];
		image.getRGB(rgb, 0, 3, 0, 0, 3, 2);
		// The value is alpha 255 followed by the set components 10, 20 and 30. rgb[5] is (2,1)
		// because the scanlength is 3.
		Assert.Equal(unchecked((int)0xFF0A141E), rgb[0]);
		Assert.Equal(unchecked((int)0xFF008000), rgb[5]);
	}

	[Fact]
	public void FontMeasuresStrings()
	{
		Font font = Font.getFont(Font.FACE_SYSTEM, Font.STYLE_PLAIN, Font.SIZE_MEDIUM);
		int w = font.stringWidth("W");
		Assert.True(w > 0);
		// Two glyphs may differ by one pixel from twice one glyph because of rounding.
		Assert.InRange(font.stringWidth("WW"), 2 * w - 1, 2 * w + 1);
		Assert.True(font.stringWidth(" ") > 0);
		Assert.True(font.stringWidth("W ") > w);
		Assert.True(Font.getFont(Font.FACE_SYSTEM, Font.STYLE_PLAIN, Font.SIZE_LARGE).stringWidth("W") > w);
		Assert.InRange(font.getBaselinePosition(), 1, font.getHeight());
	}

	[Fact]
	public void ConnectorGetsAndPostsOverHttp()
	{
		// Binding to port 0 gets a free port from the system. The probe is stopped so that
		// HttpListener can take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		// The server thread serves exactly three requests, which match the two GETs and the POST
		// below. Join waits for it to finish.
		System.Threading.Thread thread = new System.Threading.Thread(() =>
		{
			for (int i = 0; i < 3; i++)
			{
				HttpListenerContext c = server.GetContext();
				if (c.Request.Url.AbsolutePath == "/missing")
					c.Response.StatusCode = 404;
				// A non-empty body is echoed as method:body. Otherwise the reply is "GET" plus the
				// path, so the 404 reply also has a body.
				byte[] body = new StreamReader(c.Request.InputStream).ReadToEnd() is string s && s.Length > 0
					? System.Text.Encoding.UTF8.GetBytes(c.Request.HttpMethod + ":" + s) : System.Text.Encoding.UTF8.GetBytes("GET" + c.Request.Url.AbsolutePath);
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}
		});
		thread.Start();
		try
		{
			HttpConnection get = (HttpConnection)Connector.open(url + "a");
			Assert.Equal(200, get.getResponseCode());
			Assert.Equal("GET/a", Read(get.openInputStream()));
			get.close();
			get = (HttpConnection)Connector.open(url + "missing");
			Assert.Equal(404, get.getResponseCode());
			get.close();

			HttpConnection post = (HttpConnection)Connector.open(url);
			post.setRequestMethod(HttpConnectionVars.POST);
			// The declared length matches the five bytes of "hello" written next.
			post.setRequestProperty("Content-Length", "5");
			DataOutputStream output = post.openDataOutputStream();
			output.write(S(System.Text.Encoding.UTF8.GetBytes("hello")));
			output.close();
			InputStream input = post.openDataInputStream();
			Assert.Equal("POST:hello", Read(input));
			input.close();
			post.close();
			thread.Join();
		}
		finally
		{
			// Closing the listener frees the port even when an assertion fails inside the try
			// block.
			server.Close();
		}
	}

	static string Read(InputStream input)
	{
		ByteArrayOutputStream bytes = new ByteArrayOutputStream();
		// Single bytes are read until read() returns a negative value at end of stream.
		for (int b; (b = input.read()) >= 0; )
			bytes.write(b);
		return (string)new JString(bytes.toByteArray());
	}

	[Fact]
	public void AllocateArrayMakesJavaShapes()
	{
		int[][] full = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { 2, 3 });
		Assert.Equal(3, full[1].Length);
		char[][][] deep = (char[][][])TransXUtils.allocateArray(typeof(char), 2, 3, 4);
		Assert.Equal(4, deep[1][2].Length);
		// The converter's undefined dimension (-1) leaves the sub-arrays to the caller.
		char[][][] open = (char[][][])TransXUtils.allocateArray(typeof(char), new int[] { 5, -1, -1 });
		Assert.Equal(5, open.Length);
		Assert.Null(open[4]);
		short[][] rows = (short[][])TransXUtils.allocateArray(typeof(short), 3, -1);
		Assert.Null(rows[0]);
		// Shifting 0xFFFFFFFF right by 28 without sign extension leaves 15, where an arithmetic
		// shift would give -1.
		Assert.Equal(15, TransXUtils.unsignedShiftRight(-1, 28));
		// A leading slash resource path resolves to a file in the application base directory.
		Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "r1.png"), TransXUtils.qualifyPath("/r1.png"));
	}

	[Fact]
	public void VectorContainsAnEqualElement()
	{
		java.util.Vector v = new java.util.Vector();
		v.addElement(new JString("a"));
		// A separate but equal JString is found, so the lookup compares by equality and not by
		// reference.
		Assert.True(v.contains(new JString("a")));
		Assert.False(v.contains(null));
	}

	class Listener : PlayerListener
	{
		public string Events = "";
		/// <summary>
		/// Events are appended with a trailing space, so the tests compare the whole ordered
		/// sequence as one string.
		/// </summary>
		public void playerUpdate(Player player, JString e, java.lang.Object data) { Events += (string)e + " "; }
	}

	[Fact]
	public void NullPlayerGoesThroughPlayerStatesAndLoops()
	{
		Player player = Manager.createPlayer(new ByteArrayInputStream(new sbyte[0]), "audio/x-mid");
		Listener listener = new Listener();
		player.addPlayerListener(listener);
		Assert.Equal(PlayerVars.UNREALIZED, player.getState());
		// With a loop count of 2, start() plays the empty media twice before returning. It logs
		// started and endOfMedia each time and stops in PREFETCHED.
		player.setLoopCount(2);
		player.start();
		Assert.Equal("started endOfMedia started endOfMedia ", listener.Events);
		Assert.Equal(PlayerVars.PREFETCHED, player.getState());
		Assert.Throws<IllegalArgumentException>(() => player.setLoopCount(0));

		listener.Events = "";
		// A count of -1 loops without end, so the player stays STARTED and rejects loop-count
		// changes.
		player.setLoopCount(-1);
		player.start();
		Assert.Equal(PlayerVars.STARTED, player.getState());
		Assert.Throws<IllegalStateException>(() => player.setLoopCount(1));
		player.close();
		// Closing from STARTED first reports stopped and then closed.
		Assert.Equal("started stopped closed ", listener.Events);
		Assert.Equal(PlayerVars.CLOSED, player.getState());
		Assert.Throws<IllegalStateException>(() => player.start());
	}
}
