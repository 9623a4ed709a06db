/*
 * Holds two MIDI status bytes: 0xB0 for control change and 0x90 for note on.
 */
namespace javax.microedition.media.control
{
    public sealed class MIDIControlVars
    {
        public MIDIControlVars() {
        }
        public static int CONTROL_CHANGE = 0xB0;
        public static int NOTE_ON = 0X90;
    }
}
