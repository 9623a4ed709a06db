/*
 * Collects debug messages in a five-slot ring buffer and echoes each one to standard output. It
 * also paints them over the game screen as outlined text, together with a heartbeat bar that steps
 * across the top. verbose, verbosePP, exceptionCaught, doAssert and the profiler methods all feed
 * addToBuffer, which can also write each message to a record named "debug" and reads the saved
 * record back at most once. doDraw measures the time between its own calls and wipes the buffer
 * after ten seconds with no new message. It then draws the profiler lines and the messages from
 * newest to oldest, wrapping long ones with splitString.
 */
using java.lang;
using java.util;
using javax.microedition.lcdui;

public class Debugger
{
    public static readonly bool DEBUG = Statics.DEBUG;


    /// <summary>
    /// Each flag needs both its own Statics switch and DEBUG, so clearing DEBUG turns every one of
    /// them off.
    /// </summary>
    public static readonly bool VERBOSE_ON = Statics.DEBUG_VERBOSE && DEBUG;
    public static readonly bool EXCEPTION_ON = Statics.DEBUG_EXCEPTIONS && DEBUG;
    public static readonly bool ASSERT_ON = Statics.DEBUG_ASSERTIONS && DEBUG;
    public static readonly bool PROFILER_ON = Statics.DEBUG_PROFILER && DEBUG;
    public static readonly bool USE_RMS = Statics.DEBUG_USE_RECORD_STORE && DEBUG;
    public static readonly bool PP_VERBOSE_ON = Statics.PP_DEBUG_VERBOSE && DEBUG;
    public static readonly bool DEBUG_TOOLKIT = Statics.DEBUG_TOOLKIT && DEBUG;


    /// <summary>
    /// Milliseconds without a new message before doDraw wipes the buffer; addToBuffer restarts this
    /// countdown.
    /// </summary>
    private const int CLEAR_TIME = 10000;
    /// <summary>
    /// Number of ring slots; once full, each new message overwrites the oldest.
    /// </summary>
    private const int BUFFER_SIZE = 5;

    private static String[] sm_buffer = new String[BUFFER_SIZE];
    /// <summary>
    /// Slot for the next write; right after a write it is the slot of the oldest message, and
    /// doDraw stops there when walking backwards.
    /// </summary>
    private static int sm_bufferIndex = 0;
    private static long sm_timer = 0;
    private static String sm_timerString = "";
    private static String sm_heapUsage = "";
    /// <summary>
    /// Set by whichever of doDraw or addToBuffer reads the saved record first, so the record is
    /// read at most once per run.
    /// </summary>
    private static bool sm_read = false;
    /// <summary>
    /// Zero until the first doDraw call, so no elapsed time is charged on that first frame.
    /// </summary>
    private static long sm_prevTime = 0;
    private static long sm_clearTimer = CLEAR_TIME;
    private static Font sm_font = Font.getFont(Font.FACE_MONOSPACE, Font.STYLE_PLAIN, Font.SIZE_SMALL);

    private static int DEBUGGER_TEXT_COLOR = 0xFFFFFF;
    private static int DEBUGGER_TEXT_BACKGROUND_COLOR = 0x000000;
    
    private static int sm_heartBeat = 0;

    public static void verbose(String a_string)
    {
        if (VERBOSE_ON)
        {
            java.lang.System._out.println(a_string);
            addToBuffer(a_string);
        }
    }
    public static void verbosePP(String a_string)
    {
        if (PP_VERBOSE_ON)
        {
            java.lang.System._out.println(a_string);
            addToBuffer(a_string);
        }
    }

    public static void exceptionCaught(Throwable a_caught, String a_string)
    {

        if (EXCEPTION_ON)
        {
            java.lang.System._out.println("Exception: " +a_caught.toString() + ": " + a_string);
            a_caught.printStackTrace();
            addToBuffer("Exception: " + a_string+":"+a_caught.toString());

        }

    }
    public static void doAssert(bool a_condition, String a_string)
    {
        if (ASSERT_ON && !a_condition)
        {
            java.lang.System._out.println("Assertion failed: " + a_string);
            addToBuffer("Assertion failed: "+a_string);
        }
    }

    /// <summary>
    /// Shows the debug messages if debug mode is enabled
    /// </summary>
    public static void doDraw(Graphics a_graphics)
    {
        long currentTimeMillis = java.lang.System.currentTimeMillis();
        Font a_font = a_graphics.getFont();
        a_graphics.setFont(sm_font);
        int textSpace = sm_font.getHeight() + 3;
        
        // The countdown only starts on the second call; with frames 50 ms apart, 200 frames
        // without a message drain the 10000 ms.
        if (sm_prevTime != 0L)
        {
            sm_clearTimer -= currentTimeMillis - sm_prevTime;
        }

        sm_prevTime = currentTimeMillis;
        
        if (sm_clearTimer <= 0L)
        {
            clear();
            sm_clearTimer = CLEAR_TIME;
        }


        // reading record store if not read yet
        if (USE_RMS && !sm_read)
        {
            // The flag is set before calling addToBuffer, which checks the same flag, so the
            // record is not read a second time.
            sm_read = true;
            sbyte[] rms = Toolkit.readRecord("debug");
            if (rms != null)
            {
                addToBuffer("RMS:" + new String(rms));
            }
        }


        int textRow = 0;

        //draw heartbeat
        int partSize = Toolkit.getScreenWidth() >> 3;

        // The screen width is cut into eight parts (176 pixels gives 22 each). The current part is
        // painted in the background color and the next in the text color, so one bar steps along
        // the top two rows each frame.
        a_graphics.setColor(DEBUGGER_TEXT_BACKGROUND_COLOR);
        a_graphics.fillRect((sm_heartBeat & 7) * partSize, 0, partSize, 2);
        a_graphics.setColor(DEBUGGER_TEXT_COLOR);
        a_graphics.fillRect(((sm_heartBeat + 1) & 7) * partSize, 0, partSize, 2);

        // The mask wraps the counter through 0 to 7, matching the eight parts.
        sm_heartBeat = (sm_heartBeat + 1) & 7;

        if (PROFILER_ON)
        {
            //time

            a_graphics.setColor(DEBUGGER_TEXT_BACKGROUND_COLOR);
            // Drawing the string one pixel up, down, left and right in the background color, then
            // once in the middle in the text color, outlines it so it stays readable over game
            // graphics.
            a_graphics.drawString(sm_timerString, 1, textRow-1, Graphics.LEFT | Graphics.TOP);
            a_graphics.drawString(sm_timerString, 1, textRow+1, Graphics.LEFT | Graphics.TOP);
            a_graphics.drawString(sm_timerString, 0, textRow, Graphics.LEFT | Graphics.TOP);
            a_graphics.drawString(sm_timerString, 2, textRow, Graphics.LEFT | Graphics.TOP);

            a_graphics.setColor(DEBUGGER_TEXT_COLOR);
            a_graphics.drawString(sm_timerString, 1, textRow, Graphics.LEFT | Graphics.TOP);

            textRow += textSpace;

            //heap memory
            a_graphics.setColor(DEBUGGER_TEXT_BACKGROUND_COLOR);
            a_graphics.drawString(sm_heapUsage, 1, textRow - 1, Graphics.LEFT | Graphics.TOP);
            a_graphics.drawString(sm_heapUsage, 1, textRow + 1, Graphics.LEFT | Graphics.TOP);
            a_graphics.drawString(sm_heapUsage, 0, textRow, Graphics.LEFT | Graphics.TOP);
            a_graphics.drawString(sm_heapUsage, 2, textRow, Graphics.LEFT | Graphics.TOP);

            a_graphics.setColor(DEBUGGER_TEXT_COLOR);
            a_graphics.drawString(sm_heapUsage, 1, textRow, Graphics.LEFT | Graphics.TOP);

            textRow += textSpace;
        }


        int bufferIndex = 0;
        // start from the most recently added message
        if (sm_bufferIndex > 0)
        {
            // The newest message sits just before the write index, wrapping to the last slot when
            // the index is 0.
            bufferIndex = sm_bufferIndex - 1;
        }
        else
        {
            bufferIndex = BUFFER_SIZE - 1;
        }
        // Walks backwards from the newest message, skipping empty slots, until the index comes
        // round to sm_bufferIndex; one message may take several rows.
        do
        {
            if (sm_buffer[bufferIndex] != null)
            {
                String[] lines = splitString(sm_buffer[bufferIndex], sm_font, Toolkit.getScreenWidth());
                for (int line = 0; line < lines.Length; line++)
                {
                    a_graphics.setColor(DEBUGGER_TEXT_BACKGROUND_COLOR);
                    a_graphics.drawString(lines[line], 1, textRow - 1, Graphics.LEFT | Graphics.TOP);
                    a_graphics.drawString(lines[line], 1, textRow + 1, Graphics.LEFT | Graphics.TOP);
                    a_graphics.drawString(lines[line], 0, textRow, Graphics.LEFT | Graphics.TOP);
                    a_graphics.drawString(lines[line], 2, textRow, Graphics.LEFT | Graphics.TOP);

                    a_graphics.setColor(DEBUGGER_TEXT_COLOR);
                    a_graphics.drawString(lines[line], 1, textRow, Graphics.LEFT | Graphics.TOP);
                    textRow += textSpace;
                }
            }

            bufferIndex--;
            if (bufferIndex < 0)
            {
                bufferIndex = BUFFER_SIZE - 1;
            }
        } while (bufferIndex != sm_bufferIndex);
        
        // Restores the caller's font.
        a_graphics.setFont(a_font);
    }


    /// <summary>
    /// Adds the message parameter to the buffer of debug messages. If the record store is enabled, it writes the message to a record store.
    /// </summary>
    private static void addToBuffer(String a_string)
    {
        // The modulo wraps the write index, so the sixth message replaces the first.
        sm_buffer[sm_bufferIndex] = a_string;
        sm_bufferIndex++;
        sm_bufferIndex %= BUFFER_SIZE;
        if (USE_RMS)
        {
            if (!sm_read)
            {
                // Setting the flag before the recursive call makes that call skip this block; the
                // recovered text is stored, and written to the record, after the current message.
                sm_read = true;
                sbyte[] rms = Toolkit.readRecord("debug");
                if (rms != null)
                {
                    addToBuffer("RMS:" + new String(rms));
                }
            }
            // Each message, including recovered text, is written to the "debug" record.
            Toolkit.writeRecord("debug", a_string.getBytes(), 1);
        }
        // Any new message restarts the ten-second clear countdown.
        sm_clearTimer = CLEAR_TIME;
    }

    /// <summary>
    /// Clears the buffer of debug messages, and reinitializes the timers
    /// </summary>
    public static void clear()
    {
        // Empties the slots and the profiler strings but leaves the write index and the countdown
        // alone; doDraw resets the countdown itself after calling this.
        for (int i = 0; i < sm_buffer.Length; i++)
        {
            sm_buffer[i] = null;
        }
        sm_timerString = "";
        sm_heapUsage = "";
    }

    /// <summary>
    /// Start counting actual time (if profiler on)
    /// </summary>
    public static void startTimer()
    {
        if (PROFILER_ON)
        {
            // sm_timer holds this start time until stopTimer turns it into elapsed milliseconds,
            // so startTimer must run before each stopTimer.
            sm_timer = java.lang.System.currentTimeMillis();
        }
    }
    /// <summary>
    /// Stop counting actual time and add the result to the debug message buffer (if profiler on)
    /// </summary>
    public static void stopTimer()
    {
        if (PROFILER_ON)
        {
            sm_timer = java.lang.System.currentTimeMillis() - sm_timer;
            sm_timerString = "Time: " + sm_timer;
            addToBuffer(sm_timerString);
        }
    }

    /// <summary>
    /// Get the actual memory and add the result to the debug message buffer (if profiler on)
    /// </summary>
    public static void heapUsage()
    {
        if (PROFILER_ON)
        {
            // A collection is requested first, so the used figure (total minus free) includes less
            // garbage.
            java.lang.System.gc();
            Runtime runtime = Runtime.getRuntime();
            long free = runtime.freeMemory();
            long total = runtime.totalMemory();
            sm_heapUsage = "Heap used: " + (total - free) + " / " + total;
            addToBuffer(sm_heapUsage);
        }
    }

    private static String[] splitString(String text, Font font, int maxWidth)
    {
        // Segments are split at this two-character backslash-n sequence.
        String delim = "\\n";

        Vector lines = new Vector();

        int start = 0;
        int end = 0;
        int lineBreak = 0;
        int textLength = text.length();

        // Each pass handles one segment; lineBreak marks its end, or the end of the text when no
        // delimiter remains.
        while (lineBreak < textLength)
        {
            lineBreak = text.indexOf(delim, start);
            if (lineBreak == -1)
            {
                lineBreak = textLength;
            }
            bool done = false;

            while (!done)
            {
                end = start;
                int width = 0;
                int lastSpace = -1;
                // Adds character widths until the row reaches maxWidth or the segment ends.
                // lastSpace is the index just after the latest space, so a break there leaves the
                // space on this row for trim to remove.
                while ((width < maxWidth) && (end < lineBreak))
                {
                    char ch = text.charAt(end);
                    width += font.stringWidth(string.Concat("", ch));
                    end++;
                    if (ch == ((char)32))
                    {
                        lastSpace = end;
                    }
                }

                // If the whole segment fits, it is finished. Otherwise the row breaks at the last
                // space, or drops its last character when it has none. With 6-pixel characters and
                // maxWidth 30, "hello world" stops after five characters at width 30, finds no
                // space, and emits "hell".
                if ((end == lineBreak) && (width <= maxWidth))
                {
                    done = true;
                }
                else if (lastSpace != -1)
                {
                    end = lastSpace;
                }
                else
                {
                    end--;
                }
                lines.addElement(text.substring(start, end));
                if ((done) && (end < textLength))
                {
                    // Steps past the delimiter so the next segment starts after it.
                    end += delim.length();
                }
                start = end;
            }
        }
        String[] split = new String[lines.size()];
        for (int i = 0; i < split.Length; i++)
        {
            // Trimming removes the space kept at the end of a row broken at a space.
            split[i] = ((String)lines.elementAt(i)).trim();
        }
        return split;
    }
}
