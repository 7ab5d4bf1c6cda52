/*
 * Plays PCM waves on Windows through winmm's waveOut API, opening one native device per sound so
 * that sounds overlap. Play drops finished voices under the lock and refuses a new one once eight
 * are live. It then opens a Voice outside the lock, registers it, and hands it to a background
 * task that polls the header's done flag, then disposes the voice and removes it. StopAll empties
 * the list under the lock and resets each voice outside it. Each Voice owns its device handle, a
 * native copy of the samples and the header, and releases them at most once.
 */
using System.Runtime.InteropServices;

namespace GalmeLia.App.Audio;

/// <summary>
/// Plays through winmm's waveOut API rather than reaching for a managed audio library for
/// a handful of sound effects. Windows plays wav natively, so the only format decision here is the
/// one waveOut makes for itself.
/// </summary>
public sealed class WinMmSoundPlayer : ISoundPlayer
{
    // Sounds are short, so a handful of buffers in flight at once suffices.
    private const int MaxConcurrent = 8;

    /// <summary>
    /// Device id -1 lets the system choose an output device able to play the format; WhdrDone is
    /// the header flag the driver sets when it has finished with the buffer; CallbackNull asks for
    /// no notification, so completion is found by polling.
    /// </summary>
    private const uint WaveMapper = 0xFFFFFFFF;
    private const uint WhdrDone = 0x00000001;
    private const uint CallbackNull = 0x00000000;

    private readonly NLog.ILogger _logger;
    private readonly Lock _sync = new();
    /// <summary>
    /// Open voices, guarded by _sync; entries leave through the pruning in Play, the background
    /// task, or StopAll.
    /// </summary>
    private readonly List<Voice> _voices = new();

    public WinMmSoundPlayer(NLog.ILogger logger)
    {
        _logger = logger;
    }

    public void Play(WaveFile wave, double volume)
    {
        // Silent or empty sounds return before any device is opened.
        if (volume <= 0 || wave.Data.Length == 0)
            return;

        // Drop slots whose playback finished before taking a new one.
        lock (_sync)
        {
            _voices.RemoveAll(v => v.Finished);

            // At the cap the new sound is dropped, not queued.
            if (_voices.Count >= MaxConcurrent)
                return;
        }

        // Opened outside the lock, so a slow waveOutOpen does not hold up other callers.
        Voice voice = new();

        try
        {
            voice.Open(wave, volume);
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Failed to start sound playback");
            // Releases whatever Open acquired before throwing; if waveOutWrite fails, for example,
            // the device, buffer and header already exist and are all freed here.
            voice.Dispose();
            return;
        }

        lock (_sync)
            _voices.Add(voice);

        // Wait for the buffer to drain, then give the handles back.
        _ = Task.Run(async () =>
        {
            // Returns at once if StopAll already disposed this voice, because _device is then
            // zero.
            await voice.WaitAsync();
            voice.Dispose();

            lock (_sync)
                _voices.Remove(voice);
        });
    }

    public void StopAll()
    {
        Voice[] voices;

        lock (_sync)
        {
            voices = _voices.ToArray();
            // Clearing under the lock and stopping outside it keeps native calls out of the lock;
            // the background task's later Remove finds nothing and its Dispose returns early.
            _voices.Clear();
        }

        foreach (Voice voice in voices)
            voice.Stop();
    }

    /// <summary>One playback: an open wave device, a native buffer, and the header waveOut reads.</summary>
    private sealed class Voice
    {
        private IntPtr _device;
        private IntPtr _buffer;
        private IntPtr _header;
        private bool _disposed;
        private readonly Lock _disposeLock = new();

        /// <summary>
        /// A voice with no device counts as finished, which covers one already disposed.
        /// </summary>
        public bool Finished => _device == IntPtr.Zero || IsDone();

        public void Open(WaveFile wave, double volume)
        {
            WaveFormatEx format = new()
            {
                FormatTag = 1, // PCM
                Channels = wave.Channels,
                SamplesPerSec = wave.SampleRate,
                AvgBytesPerSec = wave.BytesPerSecond,
                BlockAlign = wave.BlockAlign,
                BitsPerSample = wave.BitsPerSample,
                Size = 0,
            };

            int result = waveOutOpen(out _device, WaveMapper, ref format, IntPtr.Zero, IntPtr.Zero, CallbackNull);

            if (result != 0)
            {
                _device = IntPtr.Zero;
                throw new InvalidOperationException($"waveOutOpen failed ({result}).");
            }

            // Volume is set on the opened device, the same level for left and right.
            uint level = (uint)(Math.Clamp(volume, 0.0, 1.0) * 0xFFFF);
            // The low word sets the left channel and the high word the right; a volume of 0.5
            // gives 0x7FFF in both halves.
            waveOutSetVolume(_device, (level << 16) | level);

            // The driver reads this memory directly, so it has to be native and not moved.
            _buffer = Marshal.AllocHGlobal(wave.Data.Length);
            Marshal.Copy(wave.Data, 0, _buffer, wave.Data.Length);

            WaveHdr header = new()
            {
                Data = _buffer,
                BufferLength = (uint)wave.Data.Length,
            };

            _header = Marshal.AllocHGlobal(Marshal.SizeOf<WaveHdr>());
            // fDeleteOld is false because the fresh allocation holds no earlier structure to
            // release.
            Marshal.StructureToPtr(header, _header, fDeleteOld: false);

            // The header has to be prepared before waveOutWrite accepts it.
            int prepared = waveOutPrepareHeader(_device, _header, (uint)Marshal.SizeOf<WaveHdr>());
            if (prepared != 0)
                throw new InvalidOperationException($"waveOutPrepareHeader failed ({prepared}).");

            int written = waveOutWrite(_device, _header, (uint)Marshal.SizeOf<WaveHdr>());
            if (written != 0)
                throw new InvalidOperationException($"waveOutWrite failed ({written}).");
        }

        public async Task WaitAsync()
        {
            // Checks every 50 ms, since the device was opened without a callback.
            while (_device != IntPtr.Zero && !IsDone())
                await Task.Delay(50);
        }

        public void Stop()
        {
            // waveOutReset halts playback and marks the buffer done, so the unprepare in Dispose
            // can go ahead.
            if (_device != IntPtr.Zero)
                waveOutReset(_device);

            Dispose();
        }

        private bool IsDone()
        {
            if (_header == IntPtr.Zero)
                return true;

            // Read back from native memory each time because the driver updates Flags there, not
            // in the managed copy.
            WaveHdr header = Marshal.PtrToStructure<WaveHdr>(_header);
            return (header.Flags & WhdrDone) != 0;
        }

        public void Dispose()
        {
            lock (_disposeLock)
            {
                // The flag makes a second call, from StopAll and the background task together,
                // return without touching the handles.
                if (_disposed)
                    return;

                _disposed = true;
            }

            // Unprepare precedes close, and both precede freeing memory the driver may still
            // reference.
            if (_device != IntPtr.Zero && _header != IntPtr.Zero)
                waveOutUnprepareHeader(_device, _header, (uint)Marshal.SizeOf<WaveHdr>());

            if (_device != IntPtr.Zero)
            {
                waveOutClose(_device);
                _device = IntPtr.Zero;
            }

            if (_header != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_header);
                _header = IntPtr.Zero;
            }

            if (_buffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_buffer);
                _buffer = IntPtr.Zero;
            }
        }
    }

    /// <summary>
    /// Pack = 1 lays the seven fields out without padding, in 18 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct WaveFormatEx
    {
        public ushort FormatTag;
        public ushort Channels;
        public uint SamplesPerSec;
        public uint AvgBytesPerSec;
        public ushort BlockAlign;
        public ushort BitsPerSample;
        public ushort Size;
    }

    /// <summary>
    /// Default layout with pointer-sized fields, so the header fits both 32- and 64-bit processes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct WaveHdr
    {
        public IntPtr Data;
        public uint BufferLength;
        public uint BytesRecorded;
        public IntPtr User;
        public uint Flags;
        public uint Loops;
        public IntPtr Next;
        public IntPtr Reserved;
    }

    [DllImport("winmm.dll")]
    private static extern int waveOutOpen(out IntPtr hWaveOut, uint deviceId, ref WaveFormatEx format, IntPtr callback, IntPtr instance, uint flags);

    [DllImport("winmm.dll")]
    private static extern int waveOutPrepareHeader(IntPtr hWaveOut, IntPtr header, uint size);

    [DllImport("winmm.dll")]
    private static extern int waveOutWrite(IntPtr hWaveOut, IntPtr header, uint size);

    [DllImport("winmm.dll")]
    private static extern int waveOutUnprepareHeader(IntPtr hWaveOut, IntPtr header, uint size);

    [DllImport("winmm.dll")]
    private static extern int waveOutReset(IntPtr hWaveOut);

    [DllImport("winmm.dll")]
    private static extern int waveOutClose(IntPtr hWaveOut);

    [DllImport("winmm.dll")]
    private static extern int waveOutSetVolume(IntPtr hWaveOut, uint volume);
}
