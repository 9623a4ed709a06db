/*
 * Declares contracts with no bodies: interfaces, one callback delegate and one struct, modeled on
 * mobile Java APIs for direct graphics, binary streams, connections, list choices, media playback,
 * record storage and messaging, plus a native window callback and point type. Other code
 * implements or consumes them, so every behavior below lives in implementers. The connection
 * interfaces chain: HttpConnection extends ContentConnection, which extends StreamConnection,
 * InputConnection, OutputConnection and Connection. An implementer of the outer interface must
 * therefore supply every inherited member. Player extends Controllable, whose getControl returns
 * Control values that callers can cast to the MIDI, rate or volume controls declared later.
 */
using com.welbetix.win32;
using com.nokia.mid.ui;
using com.sprintpcs.util;
using java.io;
using java.lang;
using java.util;
using javax.microedition.io;
using javax.microedition.lcdui;
using javax.microedition.media;
using javax.microedition.media.control;
using javax.microedition.rms;
using javax.wireless.messaging;

namespace com.nokia.mid.ui
{
    /// <summary>
    /// DirectGraphics
    /// </summary>

    public interface DirectGraphics
    {
        /// <summary>
        /// The anchor and manipulation values are plain ints, and the implementer decides how their
        /// bits are read. Callers must pass values that the implementation recognizes.
        /// </summary>
        void drawImage(Image img, 
                       int x, 
                       int y, 
                       int anchor, 
                       int manipulation
                      );
        
        /// <summary>
        /// The three drawPixels overloads differ only in pixel array type. The byte version takes a
        /// separate byte transparency mask, while the int and short versions take a single flag
        /// saying whether transparency in the pixel data is honored.
        /// </summary>
        void drawPixels(byte[] pixels, 
                        byte[] transparencyMask, 
                        int offset, 
                        int scanlength, 
                        int x, 
                        int y, 
                        int width, 
                        int height, 
                        int manipulation, 
                        int format
                       );
        
        /// <summary>
        /// Following the API these signatures mirror, pixel (col, row) of the rectangle is read
        /// from pixels[offset + row * scanlength + col]. With offset 0 and scanlength 10, the pixel
        /// at col 3, row 2 comes from index 23.
        /// </summary>
        void drawPixels(int[] pixels, 
                        bool transparency, 
                        int offset, 
                        int scanlength, 
                        int x, 
                        int y, 
                        int width, 
                        int height, 
                        int manipulation, 
                        int format
                       );
        
        void drawPixels(short[] pixels, 
                        bool transparency, 
                        int offset, 
                        int scanlength, 
                        int x, 
                        int y, 
                        int width, 
                        int height, 
                        int manipulation, 
                        int format
                       );
        
        /// <summary>
        /// xOffset and yOffset are the start indices of the first point in each array, so each
        /// array needs at least offset + nPoints elements.
        /// </summary>
        void drawPolygon(int[] xPoints, 
                         int xOffset, 
                         int[] yPoints, 
                         int yOffset, 
                         int nPoints, 
                         int argbColor
                        );
        
        /// <summary>
        /// Takes three explicit corners and draws the outline in argbColor. fillTriangle below
        /// takes the same arguments and paints the interior instead.
        /// </summary>
        void drawTriangle(int x1, 
                          int y1, 
                          int x2, 
                          int y2, 
                          int x3, 
                          int y3, 
                          int argbColor
                         );
        
        void fillPolygon(int[] xPoints, 
                         int xOffset, 
                         int[] yPoints, 
                         int yOffset, 
                         int nPoints, 
                         int argbColor
                        );
        
        void fillTriangle(int x1, 
                          int y1, 
                          int x2, 
                          int y2, 
                          int x3, 
                          int y3, 
                          int argbColor
                         );

        /// <summary>
        /// Returns the alpha component of the current color, which setARGBColor sets.
        /// </summary>
        int getAlphaComponent();
        
        int getNativePixelFormat();
        
        /// <summary>
        /// Mirrors the byte drawPixels in reverse: the implementer fills the caller's pixels and
        /// transparencyMask arrays from the screen region, using the same offset and scanlength
        /// indexing.
        /// </summary>
        void getPixels(byte[] pixels, 
                       byte[] transparencyMask, 
                       int offset, 
                       int scanlength, 
                       int x, 
                       int y, 
                       int width, 
                       int height, 
                       int format
                      );
        
        /// <summary>
        /// Unlike the matching drawPixels overloads, the int and short getPixels take no
        /// transparency argument.
        /// </summary>
        void getPixels(int[] pixels, 
                       int offset, 
                       int scanlength, 
                       int x, 
                       int y, 
                       int width, 
                       int height, 
                       int format
                      );
        
        void getPixels(short[] pixels, 
                       int offset, 
                       int scanlength, 
                       int x, 
                       int y, 
                       int width, 
                       int height, 
                       int format
                      );

        /// <summary>
        /// The int packs alpha, red, green and blue as 0xAARRGGBB. A value with the high bit set,
        /// such as 0x80FF0000 for half-transparent red, exceeds int.MaxValue as a C# hex literal
        /// and must be written unchecked((int)0x80FF0000).
        /// </summary>
        void setARGBColor(int argbColor);
    }
}

namespace com.welbetix.win32
{
    /// <summary>
    /// Window procedure callback
    /// </summary>

    public delegate uint WindowProc(System.IntPtr hwnd, 
                                    WindowMessage uMsg, 
                                    uint wParam, 
                                    uint lParam
                                   );

    /// <summary>
    /// Point (x, y)
    /// </summary>

    public struct sPOINT 
    {
        /// <summary>
        /// A struct of two ints gets sequential layout by default, so it matches native code that
        /// expects a point of two 32-bit integers.
        /// </summary>
        public int x;
        public int y;
    }
}

namespace com.sprintpcs.util
{
    /// <summary>
    /// System event listener
    /// </summary>

    public interface SystemEventListener
    {
        /// <summary>
        /// Receives a property name and its new value, both as strings.
        /// </summary>
        void systemEvent(String property, String value);
    }
}

namespace java.io
{
    /// <summary>
    /// J2ME: DataInput
    /// </summary>

    public interface DataInput 
    {
        /// <summary>
        /// Multi-byte reads follow the Java convention of big-endian order.
        /// </summary>
        bool readBoolean();
        /// <summary>
        /// Returns sbyte because the Java byte this mirrors is signed. A stored 0xFF reads as -1
        /// here and as 255 from readUnsignedByte.
        /// </summary>
        sbyte readByte();
        /// <summary>
        /// Returns int so that the full range 0 to 255 fits.
        /// </summary>
        int readUnsignedByte();
        short readShort();
        int readUnsignedShort();
        char readChar();
        int readInt();
        long readLong();
        float readFloat();
        double readDouble();
        /// <summary>
        /// Unlike skipBytes, readFully must fill the whole range or fail.
        /// </summary>
        void readFully(sbyte[] b);
        void readFully(sbyte[] b, int off, int len);
        int skipBytes(int n);
        /// <summary>
        /// Reads a string that writeUTF on the output side produced. The two methods must be used
        /// as a pair.
        /// </summary>
        String readUTF();
    }

    /// <summary>
    /// J2ME: DataOutput
    /// </summary>

    public interface DataOutput 
    {
        /// <summary>
        /// Takes an int but writes one byte. Per the Java contract, only the low 8 bits are kept,
        /// so 0x1FF writes 0xFF.
        /// </summary>
        void write(int b);
        void write(sbyte[] b);
        void write(sbyte[] b, int off, int len);
        void writeBoolean(bool v);
        /// <summary>
        /// Like write(int), this keeps only the low byte of its argument.
        /// </summary>
        void writeByte(int v);
        void writeShort(int v);
        /// <summary>
        /// Writes a 16-bit char. char is 16 bits in both C# and Java, so no narrowing is needed.
        /// </summary>
        void writeChar(int v);
        void writeInt(int v);
        void writeLong(long v);
        void writeFloat(float v);
        void writeDouble(double v);
        /// <summary>
        /// Writes each char as two bytes with no length prefix, unlike writeUTF.
        /// </summary>
        void writeChars(String s);
        void writeUTF(String s);
    }
}

namespace java.lang
{
    /// <summary>
    /// Runnable 
    /// </summary>

    public interface Runnable
    {
        void run();
    }
}

namespace java.util
{
    /// <summary>
    /// Enumeration
    /// </summary>

    public interface Enumeration
    {
        /// <summary>
        /// Callers test hasMoreElements before each nextElement call.
        /// </summary>
        bool hasMoreElements();
        object nextElement();
    }
}

namespace javax.microedition.io
{
    /// <summary>
    /// Connection
    /// </summary>

    public interface Connection
    {
        /// <summary>
        /// Because every connection interface here inherits Connection, one close implementation
        /// satisfies all of them.
        /// </summary>
        void close();
    }

    /// <summary>
    /// ContentConnection
    /// </summary>

    public interface ContentConnection : StreamConnection, 
                                 InputConnection, 
                                 OutputConnection, Connection
    {
        String getEncoding();
        /// <summary>
        /// Returns the content length as a long.
        /// </summary>
        long getLength();
        String getType();
    }

    /// <summary>
    /// HttpConnection 
    /// </summary>

    public interface HttpConnection : ContentConnection, StreamConnection, 
                            InputConnection, OutputConnection, Connection
    {
        long getDate(); 
        long getExpiration(); 
        String getFile(); 
        /// <summary>
        /// Index-based header access pairs with getHeaderFieldKey: for the same n, the key method
        /// gives the header's name and this method gives its value.
        /// </summary>
        String getHeaderField(int n); 
        String getHeaderField(String name); 
        long getHeaderFieldDate(String name, long def); 
        /// <summary>
        /// Returns def when the header is absent or cannot be parsed as an int.
        /// </summary>
        int getHeaderFieldInt(String name, int def); 
        String getHeaderFieldKey(int n); 
        String getHost(); 
        long getLastModified(); 
        int getPort(); 
        String getProtocol(); 
        String getQuery(); 
        String getRef(); 
        String getRequestMethod(); 
        String getRequestProperty(String key); 
        int getResponseCode(); 
        String getResponseMessage(); 
        String getURL(); 
        void setRequestMethod(String method); 
        /// <summary>
        /// Sets a request header by key and value. Per the HTTP connection contract this mirrors,
        /// request properties are set before the response is read.
        /// </summary>
        void setRequestProperty(String key, String value);
    }

    /// <summary>
    /// InputConnection
    /// </summary>

    public interface InputConnection : Connection 
    {
        DataInputStream openDataInputStream(); 
        InputStream openInputStream();
    }

    /// <summary>
    /// OutputConnection
    /// </summary>

    public interface OutputConnection : Connection 
    {
        DataOutputStream openDataOutputStream(); 
        OutputStream openOutputStream();
    }

    /// <summary>
    /// StreamConnection
    /// </summary>

    public interface StreamConnection : InputConnection, OutputConnection
    {
    }
}

namespace javax.microedition.lcdui
{
    /// <summary>
    /// Choice,
    /// </summary>

    public interface Choice 
    {
        int append(String stringPart, Image imagePart);
        void delete(int elementNum);
        void deleteAll();
        int getFitPolicy();

        Font getFont(int elementNum);
        Image getImage(int elementNum);
        /// <summary>
        /// Fills the caller's array with one flag per element and returns how many elements are
        /// selected. The array must hold at least size() entries.
        /// </summary>
        int getSelectedFlags(bool[] selectedArray_return);
        int getSelectedIndex();
        String getString(int elementNum);

        void insert(int elementNum, String stringPart, Image imagePart);
        bool isSelected(int elementNum);
        void set(int elementNum, String stringPart, Image imagePart);
        void setFitPolicy(int fitPolicy);
        void setFont(int elementNum, Font font);
        void setSelectedFlags(bool[] selectedArray);
        /// <summary>
        /// Changes the selected state of the element at elementNum.
        /// </summary>
        void setSelectedIndex(int elementNum, bool selected);
        int size();
    }

    /// <summary>
    /// Command listener
    /// </summary>

    public interface CommandListener 
    {
        /// <summary>
        /// Called with the command that fired and the displayable it came from.
        /// </summary>
        void commandAction(Command c, Displayable d);
    }

    /// <summary>
    /// Command item listener
    /// </summary>

    public interface ItemCommandListener 
    {
        /// <summary>
        /// Same callback shape as CommandListener, but the second argument is the item the command
        /// is attached to.
        /// </summary>
        void commandAction(Command c, Item item);
    }

    /// <summary>
    /// ItemState listener
    /// </summary>

    public interface ItemStateListener 
    {
        void itemStateChanged(Item item);
    }
}

namespace javax.microedition.media
{
    /// <summary>
    /// Control
    /// </summary>

    public interface Control
    {
    }

    /// <summary>
    /// Controllable player
    /// </summary>

    public interface Controllable 
    {
        /// <summary>
        /// Looks up one control by its type name. Callers cast the result to a specific interface
        /// such as VolumeControl.
        /// </summary>
        Control    getControl(String controlType);
        Control[]  getControls();
    }

    /// <summary>
    /// Player
    /// </summary>

    public interface Player : Controllable 
    {
        void addPlayerListener(PlayerListener playerListener);
        void close();
        void deallocate();
        String getContentType();
        long getDuration();
        long getMediaTime();
        /// <summary>
        /// In the media API this mirrors, the state advances through realize, then prefetch, then
        /// start. Callers can invoke start directly, and the implementer runs the earlier steps
        /// first.
        /// </summary>
        int getState();
        void prefetch();
        void realize();
        void removePlayerListener(PlayerListener playerListener);
        void setLoopCount(int count);
        /// <summary>
        /// Returns the media time actually set, which can differ from the requested value. Media
        /// times are in microseconds under this API.
        /// </summary>
        long setMediaTime(long now);
        void start();
        void stop();
    }

    /// <summary>
    /// PlayerListener
    /// </summary>

    public interface PlayerListener 
    {
        /// <summary>
        /// The event is passed as a string, with event-specific data in eventData.
        /// </summary>
        void playerUpdate(Player player, String _event, Object eventData);
    }
}

namespace javax.microedition.media.control
{
    /// <summary>
    /// MIDIControl
    /// </summary>

    public interface MIDIControl : Control 
    {
        int[]  getBankList(bool custom);
        int    getChannelVolume(int channel);
        String getKeyName(int bank, 
                          int prog, 
                          int key
                         );
        int[]  getProgram(int channel);
        int[]  getProgramList(int bank);
        String getProgramName(int bank, int prog);
        bool   isBankQuerySupported();
        /// <summary>
        /// Takes byte[] rather than the sbyte[] used by the stream and record members, so arrays
        /// from those members need converting before being passed here.
        /// </summary>
        int    longMidiEvent(byte[] data, 
                             int offset, 
                             int length
                            );
        void   setChannelVolume(int channel, int volume);
        void   setProgram(int channel, int bank, int program);
        /// <summary>
        /// Sends a three-part MIDI message. For example, type 0x90 with data1 60 and data2 100 is a
        /// note-on for middle C on channel 0 under the MIDI standard.
        /// </summary>
        void   shortMidiEvent(int type, int data1, int data2);
    }

    /// <summary>
    /// RateControl
    /// </summary>

    public interface RateControl : Control 
    {
        int getMaxRate();
        int getMinRate();
        int getRate();
        /// <summary>
        /// The rate is in thousandths of a percent, so 100000 means normal speed. Returns the rate
        /// actually applied, which is limited to the getMinRate to getMaxRate range.
        /// </summary>
        int setRate(int millirate);
    }

    /// <summary>
    /// VolumeControl
    /// </summary>

    public interface VolumeControl : Control 
    {
        int getLevel();
        bool isMuted();
        /// <summary>
        /// The level runs from 0 to 100. Returns the level actually set.
        /// </summary>
        int setLevel(int level);
        void setMute(bool mute);
    }
}

namespace javax.microedition.rms
{
    /// <summary>
    /// RecordComparator
    /// </summary>

    public interface RecordComparator 
    {
        /// <summary>
        /// Returns an ordering result for two raw records, which the enumeration uses to sort them.
        /// </summary>
        int compare(sbyte[] rec1, sbyte[] rec2);
    }

    /// <summary>
    /// RecordEnumeration
    /// </summary>

    public interface RecordEnumeration 
    {
        /// <summary>
        /// Releases the enumeration. Further calls on it are not expected to work.
        /// </summary>
        void destroy();
        bool hasNextElement();
        bool hasPreviousElement();
        bool isKeptUpdated();
        /// <summary>
        /// When true, the enumeration tracks additions and deletions in its record store without an
        /// explicit rebuild call.
        /// </summary>
        void keepUpdated(bool keepUpdated);
        sbyte[] nextRecord();
        int nextRecordId();
        int numRecords();
        sbyte[] previousRecord();
        int previousRecordId();
        void rebuild();
        void reset();  
    }

    /// <summary>
    /// RecordFilter
    /// </summary>

    public interface RecordFilter 
    {
        /// <summary>
        /// Returns true for records that the enumeration should include.
        /// </summary>
        bool matches(sbyte[] candidate);
    }

    /// <summary>
    /// RecordListener
    /// </summary>

    public interface RecordListener 
    {
        /// <summary>
        /// All three callbacks receive the store and the affected record id.
        /// </summary>
        void recordAdded(RecordStore recordStore, int recordId);
        void recordChanged(RecordStore recordStore, int recordId);
        void recordDeleted(RecordStore recordStore, int recordId);
    }
}

namespace javax.wireless.messaging
{
    /// <summary>
    /// Message
    /// </summary>

    public interface Message 
    {
        String getAddress();
        Date getTimestamp();
        void setAddress(String addr);
    }

    /// <summary>
    /// MultipartMessage
    /// </summary>

    public interface MultipartMessage : Message 
    {
        /// <summary>
        /// The type names an address field such as "to", "cc" or "bcc". Returns whether the address
        /// was added.
        /// </summary>
        bool addAddress(String type, String address);
        void addMessagePart(MessagePart part);
        String[] getAddresses(String type);
        String getHeader(String headerField);
        MessagePart getMessagePart(String contentID);
        MessagePart[] getMessageParts();
        String getStartContentId();
        String getSubject();
        bool removeAddress(String type, String address);
        void removeAddresses();
        void removeAddresses(String type);
        bool removeMessagePart(MessagePart part);
        /// <summary>
        /// Removing a part by content ID, by content location or by object are three separate
        /// lookups, and each returns false when nothing matched.
        /// </summary>
        bool removeMessagePartId(String contentID);
        bool removeMessagePartLocation(String contentLocation);
        void setHeader(String headerField, String headerValue);
        void setStartContentId(String contentId);
        void setSubject(String subject);
    }

    /// <summary>
    /// MessageConnection
    /// </summary>

    public interface MessageConnection : Connection 
    {
        Message newMessage(String type);
        Message newMessage(String type, 
                           String address
                          );
        /// <summary>
        /// Reports how many network segments the message would need if sent.
        /// </summary>
        int numberOfSegments(Message msg);
        /// <summary>
        /// In the messaging API this mirrors, receive blocks until a message arrives.
        /// </summary>
        Message receive();
        void send(Message msg);
        void setMessageListener(MessageListener l);
    }

    /// <summary>
    /// MessageListener
    /// </summary>

    public interface MessageListener 
    {
        /// <summary>
        /// Called when a message is waiting on conn. The listener then calls receive on that
        /// connection to fetch it.
        /// </summary>
        void notifyIncomingMessage(MessageConnection conn);
    }

    /// <summary>
    /// TextMessage
    /// </summary>

    public interface TextMessage : Message 
    {
        String getPayloadText();
        /// <summary>
        /// Sets the text body that getPayloadText returns.
        /// </summary>
        void setPayloadText(String data);
    }
}
