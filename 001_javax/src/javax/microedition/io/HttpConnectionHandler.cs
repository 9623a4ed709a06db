/*
 * Adapts a .NET HttpWebRequest to the MIDP HttpConnection interface, turning .NET values and
 * exceptions into Java-style types. A connection starts in Setup, where the method, headers and
 * request body can be set. The first call that needs response data runs CheckConnected, which
 * sends the request, keeps the response and moves to Connected. Closing the input stream closes
 * the whole connection, while flushing or closing the output stream sends the request.
 */
using System;
using java.io;

using com.welbetix.blue;	//for SystemInputStream and SystemOutputStream
using javax.microedition.io;

namespace javax.microedition.io {
	internal class HttpConnectionHandler : HttpConnection {
		/// <summary>
		/// CheckConnected acts only in Setup; once the state is Connected or Closed, m_response is
		/// left as it is.
		/// </summary>
		private enum State {
			Setup,
			Connected,
			Closed
		}

		private System.Net.HttpWebRequest m_request;
		private System.Net.HttpWebResponse m_response;

		private State m_state;
		/// <summary>
		/// Each wrapper is created on first open and cached, so repeated opens return the same
		/// instance and close can reach it.
		/// </summary>
		private HttpInputStream m_inputStream;
		private HttpOutputStream m_outputStream;


		#region HttpConnection interface

		/// <summary>
		/// There is no catch here, unlike getHeaderFieldDate, so a missing or unparsable Date
		/// header raises the parse exception.
		/// </summary>
		public long getDate() {
			return ((java.util.Date)System.DateTime.Parse((string)getHeaderField("date"))).getTime();
		}
		public long getExpiration() {
			return ((java.util.Date)System.DateTime.Parse((string)getHeaderField("expires"))).getTime();
		}
		public java.lang.String getFile() {
			return new java.lang.String(m_request.RequestUri.AbsolutePath);
		}
		/// <summary>
		/// Headers are looked up by position through WebHeaderCollection.Get(int), which throws for
		/// an out-of-range index, whereas getHeaderFieldKey returns null.
		/// </summary>
		public java.lang.String getHeaderField(int n) {
			CheckConnected();
			System.Net.WebHeaderCollection w = m_response.Headers;
			return new java.lang.String(w.Get(n));
		}
		public java.lang.String getHeaderField(java.lang.String name) {
			CheckConnected();
			return new java.lang.String(m_response.GetResponseHeader(name.m_string));
		}
		public long getHeaderFieldDate(java.lang.String name, long def) {
			try {
				return ((java.util.Date)System.DateTime.Parse((string)getHeaderField(name))).getTime();
			} catch {
				return (def);
			}
		}
		/// <summary>
		/// A header value of 42 returns 42; an absent header or a value such as abc returns def.
		/// </summary>
		public int  getHeaderFieldInt(java.lang.String name, int def){
			try {
				return int.Parse(getHeaderField(name).m_string);
			} catch (System.Exception){
				return (def);
			}
		}
		public java.lang.String getHeaderFieldKey(int n){
			CheckConnected();
			if (n < 0 || n >= m_response.Headers.Count) {
				return (null);
			}
			return new java.lang.String(m_response.Headers.GetKey(n));
		}
		public java.lang.String getHost(){
			return new java.lang.String(m_request.RequestUri.Host);
		}
		public long getLastModified(){
			CheckConnected();
			return ((java.util.Date)m_response.LastModified).getTime();
		}
		public int getPort(){
			return m_request.RequestUri.Port;
		}
		public java.lang.String getProtocol(){
			return new java.lang.String(m_request.RequestUri.Scheme);
		}
		public java.lang.String getQuery(){
			return new java.lang.String(m_request.RequestUri.Query);
		}
		public java.lang.String getRef(){
			return new java.lang.String(m_request.RequestUri.Fragment);
		}
		public java.lang.String getRequestMethod(){
			return new java.lang.String(m_request.Method);
		}
		public java.lang.String getRequestProperty(java.lang.String key){
			return new java.lang.String(m_request.Headers.Get(key.m_string));
		}
		public int getResponseCode(){
			CheckConnected();
			return (int)m_response.StatusCode;
		}
		public java.lang.String getResponseMessage(){
			CheckConnected();
			return new java.lang.String(m_response.StatusDescription);
		}
		public java.lang.String getURL(){
			return new java.lang.String(m_request.RequestUri.ToString());
		}
		/// <summary>
		/// ArgumentException from an invalid method string is rethrown as java.io.IOException.
		/// </summary>
		public void setRequestMethod(java.lang.String method){
			try {
				m_request.Method = method.m_string;
			} catch (System.ArgumentException e){
				throw new java.io.IOException(e.Message);
			}
		}
		public void setRequestProperty(java.lang.String key, java.lang.String value){
			try {
				// Restricted headers cannot be set through Headers, so each known name goes to its
				// typed property; ToUpper makes matching case-insensitive, so content-length
				// reaches ContentLength.
				if (System.Net.WebHeaderCollection.IsRestricted(key.m_string)){
					//There's a special property for this one!
					//So look it up!
						switch (key.m_string.ToUpper()){
						case "ACCEPT":
							m_request.Accept = value.m_string;
							break;
						case "CONNECTION":
							m_request.Connection = value.m_string;
							break;
						case "CONTENT-LENGTH":
							// A value of 120 sets ContentLength to 120; a non-numeric value raises
							// long.Parse's FormatException, which neither catch converts.
							m_request.ContentLength = long.Parse(value.m_string);
							break;
						case "CONTENT-TYPE":
							m_request.ContentType = value.m_string;
							break;
						case "EXPECT":
							m_request.Expect = value.m_string;
							break;
						case "IF-MODIFIED-SINCE":
							m_request.IfModifiedSince = System.DateTime.Parse(value.m_string);
							break;
						case "RANGE":
							throw new java.lang.IllegalArgumentException("Range HTTP header not supported: MS makes this too hard...");
						case "REFERER":
							m_request.Referer = value.m_string;
							break;
						// TransferEncoding can only be set while SendChunked is true, so chunked
						// sending is switched on first.
						case "TRANSFER-ENCODING":
							//.NET Framework makes you specify a second argument to this function
							m_request.SendChunked = true;
							m_request.TransferEncoding = value.m_string;
							break;
						case "USER-AGENT":
							m_request.UserAgent = value.m_string;
							break;
						default://we didn't expect this one
							throw new java.lang.IllegalArgumentException("Unsupported restricted header "+key.m_string);
					}
				} else {
					//It's an ordinary one: just throw it in the mix!
					m_request.Headers.Set(key.m_string, value.m_string);
				}
			}catch(System.ArgumentException argError){
				throw new java.io.IOException(argError.Message);
			}catch(System.InvalidOperationException opError){
				throw new java.io.IOException(opError.Message);
			}
		}

		#endregion


		#region ContentConnection interface
		/// <summary>
		/// Content getters first force the response; a failure while reading returns null, or -1
		/// for the length.
		/// </summary>
		public java.lang.String getEncoding(){
			CheckConnected();
			try {
				return new java.lang.String(m_response.ContentEncoding);
			} catch (System.Exception){
				return (null);
			}
		}
		public long getLength(){
			CheckConnected();
			try {
				return (m_response.ContentLength);
			} catch (System.Exception){
				return (-1);
			}
		}
		public java.lang.String getType(){
			CheckConnected();
			try {
				return new java.lang.String(m_response.ContentType);
			} catch (System.Exception){
				return (null);
			}
		}

		#endregion


		#region InputConnection interface
		public java.io.DataInputStream   openDataInputStream()   {
			return new java.io.DataInputStream(openInputStream());
		}
		/// <summary>
		/// This sends the request if it has not been sent yet, so properties and body must be
		/// written before it.
		/// </summary>
		public java.io.InputStream       openInputStream()       {
			CheckConnected();
			if (m_inputStream == null) {
				m_inputStream = new HttpInputStream(m_response.GetResponseStream(), this);
			}
			return m_inputStream;
		}
		#endregion


		#region OutputConnection and Connection interfaces
		/// <summary>
		/// The streams are closed through ConnectionClosed, which calls their base close; calling
		/// their public close here would re-enter this method. The response is closed after them.
		/// </summary>
		public void close(){
			m_state = State.Closed;

			if (m_inputStream != null) {
				m_inputStream.ConnectionClosed();
			}
			if (m_outputStream != null) {
				m_outputStream.ConnectionClosed();
			}
			if (m_response != null) {
				m_response.Close();
			}
		}
		public java.io.DataOutputStream  openDataOutputStream()  {
			return new java.io.DataOutputStream(openOutputStream());
		}
		/// <summary>
		/// There is no CheckConnected call here, so the request body can be obtained and written
		/// while still in Setup.
		/// </summary>
		public java.io.OutputStream      openOutputStream()      {
			if (m_outputStream == null) {
				m_outputStream = new HttpOutputStream(m_request.GetRequestStream(), this);
			}
			return m_outputStream;
		}
		#endregion


		internal HttpConnectionHandler(System.Net.HttpWebRequest request){
			m_request = request;
			m_response = null;
			m_inputStream = null;
			m_outputStream = null;
			m_state = State.Setup;
		}

		/// <summary>
		/// A failure status makes GetResponse throw a WebException that still carries the response;
		/// for a 404 that response is kept, so getResponseCode returns 404. Only when no response
		/// exists is IOException thrown, and then the state stays Setup.
		/// </summary>
		private void CheckConnected(){
			if (m_state == State.Setup){
				try {
					m_response = (System.Net.HttpWebResponse)m_request.GetResponse();
				} catch (System.Net.WebException e) {
					if (e.Response == null) {
						throw new java.io.IOException(e.Message);
					}
					m_response = (System.Net.HttpWebResponse)e.Response;
				}
				m_state = State.Connected;
			}
		}

		/// <summary>
		/// Closing this stream goes through the handler's close, which calls back into
		/// ConnectionClosed to close the underlying stream.
		/// </summary>
		private class HttpInputStream : com.welbetix.blue.SystemInputStream {
			private HttpConnectionHandler m_handler;
			public HttpInputStream(System.IO.Stream stream, HttpConnectionHandler handler) : base(stream) {
				m_handler = handler;
			}

			override public void close() {
				m_handler.close();
			}

			internal void ConnectionClosed() {
				base.close();
			}
		}

		private class HttpOutputStream : com.welbetix.blue.SystemOutputStream {
			private HttpConnectionHandler m_handler;
			public HttpOutputStream(System.IO.Stream stream, HttpConnectionHandler handler) : base(stream) {
				m_handler = handler;
			}

			/// <summary>
			/// After writing out the buffered bytes, flush obtains the response and moves the
			/// handler to Connected.
			/// </summary>
			override public void flush() {
				base.flush();
				m_handler.CheckConnected();
			}

			/// <summary>
			/// The response is obtained before the request stream is closed.
			/// </summary>
			override public void close() {
				m_handler.CheckConnected();
				base.close();
			}

			internal void ConnectionClosed() {
				base.close();
			}
		}
	}
}
