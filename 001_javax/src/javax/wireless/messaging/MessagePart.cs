using System;
using System.IO;

namespace javax.wireless.messaging
{
	/// <summary> Interface to access message data. A single part of a message consists
	/// of an array of bytes containing either text or binary data,
	/// plus the Multipurpose Internet Mail Extensions (MIME) media-type,
	/// a content-identifier, and a content-location.
	/// 
	/// <p>Section 2.3.2 of <em>RFC2487<em>, the Internet Security Standard for
	/// Electronic Data Exchange (EDI) Content Types, describes
	/// the Content-ID and Content-Location fields that are used for
	/// representing attachments in the encapsulation format. RFC2487 is
	/// available at
	/// <a href="http://www.ietf.org/rfc/rfc2387.txt">
	/// http://www.ietf.org/rfc/rfc2387.txt</a>.
	/// The content type encapsulation format
	/// is used in Multipurpose Internet Mail Extensions (MIME) types,
	/// such as Simple Mail Transfer Protocol (SMTP), Multimedia Messaging Service (MMS), and
	/// Short Messaging Service (SMS).</p>
	/// 
	/// <p>When received in a <code>Message</code> object,
	/// all of the bytes represent <em>one part</em> of a multipart message
	/// and are therefore typically not sent on the wire in
	/// this form. It is the element of the array <em>defined</em>
	/// by its offset and length; the offset and length
	/// does not define a subset of the bytes contained in the array.
	/// This requires the reseiver to include the offset and length
	/// when copying the data elsewhere.</p>
	/// 
	/// <p><code>MessagePart</code> is an effective way for any additional
	/// data encodings to be defined and supported within the MIDlet suite.
	/// Such data types can be carried in a text message but must
	/// be encoded and decoded by the MIDlet.
	/// The text portion of a multipart message can simply
	/// be retrieved using <code>TextMessage.getPayloadText()</code>,
	/// which will not include any other parts of a mulit-part message.</p>
	/// <p>
	/// For instance this <code>MessagePart</code> could contain a serialized
	/// binary image:
	/// </p>
	/// 
	/// <pre>
	/// try {
	///   Message m = connection.receive();
	///   if (m instanceof MultipartMessage) {
	///      MultipartMessage bmm = (MultipartMessage)msg;
	///      MessagePart[] mpArray;
	///      MessagePart mp;
	///      byte[] payloadBytes;
	///      mpArray = bmm.getParts();
	///      mp = mpArray[0];
	///      if(mp.getMIMEType.equals("image/bmp")
	///      {
	///          payloadBytes = mp.getContent();
	///          // show the image etc.
	///      }
	/// }
	/// </pre>
	/// </summary>
	public class MessagePart:java.lang.Object
	{
		/// <summary> Constructor. Creates a "basic" message with with existing, immutable
		/// data payload. This message part is suitable for <i>both</i> inbound
		/// and outbound messages. The <code>MessagePart</code&gt;
		/// will populated with the specified content. The character set
		/// encoding (<code>enc</code>, may be <em>null</em> and should only specified
		/// when representing a multi-part message.
		/// 
		/// <h3>Notes on parameters</h3>
		///<p> The Multipurpose Internet Mail Extensions (MIME) type
		/// and the character set encoding can also be specified.
		/// See the <em><a href="http://www.ietf.org/rfc/rfc2045.txt">
		/// MIME</a></em> specification (RFC 2045) for valid media-types.
		/// See
		/// <a href="http://www.iana.org/assignments/character-sets">
		/// http://www.iana.org/assignments/character-sets</a>
		/// for a list of character set encodings.</p>
		/// 
		/// <p>The content-location and content-id may be used to locate
		/// and identity a part.
		/// Any value should not conflict with values common to other
		/// web protocols except <em>http</em> and <em>content-id</em>.
		/// For definition of the content-i
		/// Normative behavior is not required by the content-location.
		/// It is may however, contains a valid URI, as outlined in RFC 2387.
		/// </p><p>
		/// Both the content-location and content-id are
		/// <b>optional</b> but <b>must match</b> another
		/// MessagePart in the MultiPart message
		/// if any internal <b>referencing</b> is desired.
		/// If either are missing, then the DataPart cannot be referenced,
		/// and the content-location and content-id should both be null
		/// (or unassigned). The content-location may be the same
		/// as the content-id (as a URI), but may also be
		/// path-based (i.e related to the device).
		/// If content-location is the same at the content-id
		/// then it can reference either. Whether this is valid or
		/// desirable is up to the application to decide.
		/// </p>
		/// 
		/// </summary>
        ///
        /// <param name="contents">
        /// The Content of the <code>MessagePart</code.
        /// </param>
        ///
        /// <param name="offset">
        /// offset where the <code>MessagePart</code is
        /// located within the <code>byte[]</code
        /// </param>
        ///
        /// <param name="length">
        /// Length is the number of bytes,  beginning at and offset
        /// to include in this <code>MessagePart</code></code>
        /// </param>
        ///
        /// <param name="mimeType">
        /// The MIME type of the data as defined according to RFC2045.
        /// In addition to the values defined by RFC2045,
        /// a valid value is the media type <concat>"application/binary"</concat>.
        /// A null value requests the Default MIME TYPE.
        /// </param>
        ///
        /// <param name="contentId">
        /// A globally unique identifier. It should be consstructed
        /// simular to an Internet mail message-id, such as: A combination of
        /// a  <i>time and date</i> of creation pre-pended to some <i>local</i> identifer,
        /// for instance: <code>77d3214653@unknown</code>. If not specified then
        /// a <code>null</code> value should be given.
        /// </param>
        ///
        /// <param name="contentLocation">
        /// String representing Content-Location for <code>DataPart</code> as
        /// defined in RFC 1.
        /// If not specified then a <code>null</code> value should be given.
        /// </param>
        ///
        /// <param name="enc">
        /// String representing any valid character sets that is
        /// associated with the <code>DataPart</code." > If not
        /// specified or not needed then a <code>null</code> value should be given
        /// </param>
		public MessagePart(sbyte[] contents, int offset, int length, java.lang.String mimeType, java.lang.String contentId, java.lang.String contentLocation, java.lang.String enc)
		{
		}
		
		/// Constructor.
		/// Creates a "basic" message with with existing content.
		/// The message part is suitable for
		/// <i>both</i> inbound
		/// and outbound messages. Any desired character set
		/// (<code>enc</code>, may be null, but should
		/// should only specified when representing a multi-part message.
		/// See the note on parameters above.
		/// The complete array will considered valid and belonging
		/// to this message part.
		/// </summary>
        ///
        /// <param name="contents">
        /// The Content of the <code>MessagePart</code.
        /// All bytes in the array will be encapsulated, beginning
        /// at offset zero.
        /// </param>
        ///
        /// <param name="mimeType">
        /// The MIME type of the data as defined according to RFC2045
        /// In addition to the values defined by RFC2045, a valid value is the media type
        /// <concat>"application/binary"</concat>.
        /// If a <code>null</code is given then the default value,
        /// as defined by implementation, is assigned. At minimal, the mime type
        /// of <code>"application/binary"</code> should be assigned.
        /// </param>
        ///
        /// <param name="contentId">
        /// A globally unique identifier. It should be consstructed
        /// simular to an Internet mail message-id, such as: A combination of
        /// a  <i>time and date</i> of creation pre-pended to some <i>local</i> identifer,
        /// for instance: <code>77d3214653@unknown</code>. If no content-id is speicifd
        /// then a <code>null</code> value should be given.
        /// </param>
        ///
        /// <param name="contentLocation">
        /// String representing Content-Location for <code>DataPart</code> as
        /// defined in RFC 1.
        /// </param>
        ///
        /// <param name="enc">
        /// String representing any valid character sets that is
        /// associated with the <code>DataPart</code.
        /// </param>
		public MessagePart(sbyte[] contents, java.lang.String mimeType, java.lang.String contentId, java.lang.String contentLocation, java.lang.String enc)
		{
		}

        /// Constructor.
        /// Creates a "basic" message with with existing InputStream to a specified set of data.
        /// The message part is suitable for
        /// <i>both</i> inbound
        /// and outbound messages. Any desired character set
        /// (<code>enc</code>, may be null or should be set to <code>null</code> if:
        /// <ul>
        /// <li>not represnting a  multi-part message</li>
        /// <li>not specifying a character set</li>
        /// </ul>
        /// See the <a href="MessagePart.html#Notes+on+Parameters">
        /// note on parameters above</a>.
        /// This Input Stream must support <code>Object.mark()</code> and <code>Object.reset()</code>.
        /// All bytes in the <code>InputStream</code> will be evaluated until
        /// EOF is read.
        /// </summary>
        ///
        /// <param name="ins">
        /// The Content of the <code>MessagePart</code.
        /// All bytes in the <code>InputStream</code> will be evaluated until
        /// EOF is read.
        /// </param>
        ///
        /// <param name="mimeType">
        /// The MIME type of the data as defined according to RFC2045
        /// In addition to the values defined by RFC2045, a valid value is the media type
        /// <concat>"application/binary"</concat>.
        /// If a <code>null</code is given then the default value,
        /// as defined by implementation, is assigned. At minimal, the mime type
        /// of <code>"application/binary"</code> should be assigned.
        /// </param>
        ///
        /// <param name="contentId">
        /// A globally unique identifier. It should be consstructed
        /// simular to an Internet mail message-id, such as: A combination of
        /// a  <i>time and date</i> of creation pre-pended to some <i>local</i> identifer,
        /// for instance: <code>77d3214653@unknown</code>. If no content-id is speicifd
        /// then a <code>null</code> value should be given.
        /// </param>
        ///
        /// <param name="contentLocation">
        /// String representing Content-Location for <code>DataPart</code> as
        /// defined in RFC 1.
        /// </param>
        ///
        /// <param name="enc">
        /// String representing any valid character sets that is
        /// associated with the <code>DataPart</code.
        /// If not specified or not needed then a <code>null</code> value should be given
        /// </param>

		public MessagePart(java.io.InputStream ins, java.lang.String mimeType, java.lang.String contentId, java.lang.String contentLocation, java.lang.String enc)
		{
		}
		
		/// <summary> Retrieve the content of this multi-part <code>MessageData<code>
		/// part.
		/// 
		/// <h3>Implementation Note</h3>
		/// <p>Description copied from the
		///<code>MessageData</code.
		/// since it is refered to, but not specifically represneted in
		/// this  <code>MessagePart</code.
		/// </p>
        ///
        /// <return>
        /// the binary data of this message part.
        /// </return>
		/// </summary>
		public sbyte[] getContent()
		{
			// Always null, never an empty array, whatever content reached the constructor; the
			// constructors store nothing. Callers must check for null before reading.
			return null;
		}
		
		/// <summary> Metod for retrieval of an InputStream to the <code>DataPart</code>.
		/// 
        /// <return>
        /// Open InputStream to the contents of this <code>DataPart</code.
        /// Depending on the value of the mimetype could be <code>null</code>
        /// or a stream to an EMPTY stream length()  == 0.
        /// </return>
		/// </summary>
		public java.io.InputStream getContentAsStream()
		{
			// Always null, so a caller expecting a stream, even an empty one, must handle null.
			return null;
		}

		/// <summary> Retrieve the content-Id of this multipart <code>MessageData</code>
		/// part.
		/// <h3>Implementation Note</h3>
		/// <p>Description copied from the
		///<code>MessageData</code.
		/// since it is refered to, but not specifically represneted in
		/// this  <code>MessagePart</code.
		/// </p>
        ///
        /// <return>
        /// a  <code>Stirng</code> containing the content-id of this message
        /// part.
        /// </return>
		/// </summary>
		public java.lang.String getContentID()
		{
			// Always null, whether or not a content-id was supplied.
			return null;
		}
		
		/// <summary> Retrieve the content-location of this multipart
		/// <code>MessageData</code> part.
		/// <h3>Implementation Note</h3>
		/// <p>Description copied from the
		///<code>MessageData</code.
		/// since it is refered to, but not specifically represneted in
		/// this  <code>MessagePart</code.
		/// </p>
        ///
        /// <return>
        /// the <code>String</code> containing the content-location of this message
        /// part.
        /// </return>
		/// </summary>
		public java.lang.String getContentLocation()
		{
			// Always null, whether or not a content-location was supplied.
			return null;
		}
		
		/// <summary> Retrieve character encoding of data in the <code>MultiPart
		/// MessageData</code> part.
		/// 
		/// The charcter encoding, must contain a <em>valid character encoding
		/// string</em> as defined by the
		/// <a href="http://java.sun.com/j2se/1.4.1/docs/api/java/io/InputStreamReader.html">
		/// java.io.InputStreamReader class</a>.
		/// 
		/// 
        /// <return>
        /// encoding value, where the encoding of any text portion of the message can be
        /// retrieved
        /// </return>
		/// </summary>
		public java.lang.String getEncoding()
		{
			// Always null, so no character encoding can be read from here; callers must supply
			// their own.
			return null;
		}
		
		/// <summary> Retrieves length of data for this <code>DataPart</code>.
		/// Does not include the offset. The offset can be used to seek
		/// into the <code>byte[]</code. This value can be used when referring
		/// to the raw data in the <code>getContent</code> method.
        /// <return>
        /// returns the size of this message part.
        /// </return>
		/// </summary>
		public int getLength()
		{
			// Always 0, even when the constructor received a non-empty array with an offset and
			// length.
			return 0;
		}
		
		/// <summary> Retrieve Multipurpose Interet Mail Extensions (MIME) media type of this
		/// <code>MultiPart MessageData</code> part.
		/// The MIME type for an attachment must always be assigned.
		/// 
		/// 
        /// <return>
        /// the MIME type.
        /// </return>
		/// </summary>
		public java.lang.String getMIMEType()
		{
			// Always null, whatever MIME type was passed in, including "application/binary".
			return null;
		}
	}
}
