/*
 * Declares a void callback taking a wave device and a wave buffer.
 */
namespace com.welbetix.waveout
{
    public delegate void WaveBufferFiller(WaveDevice device, WaveBuffer buffer);
}
