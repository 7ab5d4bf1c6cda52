/*
 * Plays each wave on its own winmm output device. Play drops finished voices and checks the cap
 * under _sync, opens a Voice outside the lock, and registers it. It then starts a background task
 * that polls until the buffer is done, disposes the voice and unregisters it. StopAll takes and
 * clears the list, then resets and disposes each voice. Inside a Voice, _gate serializes the done
 * check, Stop and Dispose, so the shared header is never read and freed at the same moment.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using NLog;

namespace GalmeLia.App.Audio;

/// <summary>
/// Windows backend: <c>winmm</c> waveOut.
/// Every play creates its own device handle that is closed as soon as the
/// buffer finishes, so simultaneous events (e.g. several balance updates
/// landing together) overlap instead of cutting each other off, and there is
/// no handle left open between unrelated sounds.
/// </summary>
public sealed class WinMmSoundPlayer : ISoundPlayer
{
    /// <summary>
    /// Cap on concurrent voices so a burst of events can't spawn dozens of
    /// device handles; extra plays are dropped.
    /// </summary>
    private const int MaxConcurrent = 8;

    /// <summary>
    /// Device id that lets the system choose the default output instead of a fixed device.
    /// </summary>
    private const uint WaveMapper = 0xFFFFFFFF;
    /// <summary>
    /// Header flag the driver sets once the buffer has finished playing; IsDone tests it.
    /// </summary>
    private const uint WhdrDone = 1;
    /// <summary>
    /// No completion callback is registered, so the end of playback is found only by polling the
    /// header flag.
    /// </summary>
    private const uint CallbackNull = 0;

    private readonly ILogger _logger;
    private readonly System.Threading.Lock _sync = new();
    private readonly System.Collections.Generic.List<Voice> _voices = new();

    public WinMmSoundPlayer(ILogger logger)
    {
        _logger = logger;
    }

    public void Play(WaveFile wave, double volume)
    {
        // Silent or empty sounds return before any device is opened.
        if (volume <= 0.0 || wave.Data.Length == 0)
        {
            return;
        }

        using (System.Threading.Lock.Scope scope = _sync.EnterScope())
        {
            // Voices that have finished but whose cleanup task has not run yet are dropped first,
            // so they do not count against the cap.
            _voices.RemoveAll(v => v.Finished);
            if (_voices.Count >= MaxConcurrent)
            {
                return;
            }
        }

        Voice voice = new();
        try
        {
            voice.Open(wave, volume);
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "[WSP][Play] Failed to start sound playback");
            // Open can throw after part of the handle and memory is allocated; Dispose frees
            // whichever of them are set.
            voice.Dispose();
            return;
        }

        using (System.Threading.Lock.Scope scope = _sync.EnterScope())
        {
            _voices.Add(voice);
        }

        // Not awaited, so Play returns at once. If StopAll has already removed and disposed the
        // voice, the second Dispose is a no-op and Remove just returns false.
        _ = Task.Run(
            async () =>
            {
                await voice.WaitAsync();
                voice.Dispose();
                using System.Threading.Lock.Scope scope = _sync.EnterScope();
                _ = _voices.Remove(voice);
            }
        );
    }

    public void StopAll()
    {
        Voice[] snapshot;
        using (System.Threading.Lock.Scope scope = _sync.EnterScope())
        {
            // The voices are stopped after the lock is released, so no winmm call runs while _sync
            // is held.
            snapshot = _voices.ToArray();
            _voices.Clear();
        }

        foreach (Voice voice in snapshot)
        {
            voice.Stop();
        }
    }

    #region Win32 waveOut voice

    /// <summary>
    /// One playback: a waveOut handle plus the unmanaged buffer and header it
    /// references. Disposed (handle closed) once the buffer completes.
    /// </summary>
    private sealed class Voice
    {
        private nint _device;
        private nint _buffer;
        private nint _header;
        private bool _disposed;
        private readonly System.Threading.Lock _gate = new();

        /// <summary>
        /// True when the handle is closed or the driver has marked the buffer done.
        /// </summary>
        public bool Finished => _device == nint.Zero || IsDone();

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

            int openResult = waveOutOpen(out _device, WaveMapper, ref format, nint.Zero, nint.Zero, CallbackNull);
            if (openResult != 0)
            {
                // Cleared so Dispose does not try to close a handle that never opened.
                _device = nint.Zero;
                throw new InvalidOperationException($"waveOutOpen failed ({openResult}).");
            }

            // Low word is the left channel, high word the right; both get the same level.
            uint level = (uint)(Math.Clamp(volume, 0.0, 1.0) * 0xFFFF);
            // A volume of 0.5 gives a level of 32767 (0x7FFF), which is sent packed as 0x7FFF7FFF.
            _ = waveOutSetVolume(_device, (level << 16) | level);

            // The device reads this copy after waveOutWrite returns, so it stays in unmanaged
            // memory until Dispose frees it.
            _buffer = Marshal.AllocHGlobal(wave.Data.Length);
            Marshal.Copy(wave.Data, 0, _buffer, wave.Data.Length);

            WaveHdr hdr = new() { Data = _buffer, BufferLength = (uint)wave.Data.Length };
            // The header also lives in unmanaged memory because the driver updates its Flags in
            // place, and IsDone reads them back from there.
            _header = Marshal.AllocHGlobal(Marshal.SizeOf<WaveHdr>());
            Marshal.StructureToPtr(hdr, _header, fDeleteOld: false);

            // A header must be prepared before it can be written. Either failure throws, and Play
            // then disposes the voice.
            int prepareResult = waveOutPrepareHeader(_device, _header, (uint)Marshal.SizeOf<WaveHdr>());
            if (prepareResult != 0)
            {
                throw new InvalidOperationException($"waveOutPrepareHeader failed ({prepareResult}).");
            }

            int writeResult = waveOutWrite(_device, _header, (uint)Marshal.SizeOf<WaveHdr>());
            if (writeResult != 0)
            {
                throw new InvalidOperationException($"waveOutWrite failed ({writeResult}).");
            }
        }

        public async Task WaitAsync()
        {
            // Polls every 50 ms and ends when the header is done or Stop or Dispose has closed the
            // handle.
            while (_device != nint.Zero && !IsDone())
            {
                await Task.Delay(50);
            }
        }

        public void Stop()
        {
            using System.Threading.Lock.Scope scope = _gate.EnterScope();
            if (_device != nint.Zero)
            {
                // Reset halts playback and returns the buffer, so the unprepare in Dispose does
                // not meet a buffer that is still playing.
                _ = waveOutReset(_device);
            }

            Dispose();
        }

        private bool IsDone()
        {
            using System.Threading.Lock.Scope scope = _gate.EnterScope();
            if (_header == nint.Zero)
            {
                return true;
            }

            WaveHdr hdr = Marshal.PtrToStructure<WaveHdr>(_header);
            return (hdr.Flags & WhdrDone) != 0;
        }

        public void Dispose()
        {
            using System.Threading.Lock.Scope scope = _gate.EnterScope();
            // Stop and the cleanup task in Play can both dispose the same voice; this flag makes
            // the second call return early.
            if (_disposed)
            {
                return;
            }
            _disposed = true;

            // Unprepare needs both the handle and the header. It must run before the close and
            // before the header and buffer memory are freed.
            if (_device != nint.Zero && _header != nint.Zero)
            {
                _ = waveOutUnprepareHeader(_device, _header, (uint)Marshal.SizeOf<WaveHdr>());
            }

            if (_device != nint.Zero)
            {
                _ = waveOutClose(_device);
                _device = nint.Zero;
            }

            if (_header != nint.Zero)
            {
                Marshal.FreeHGlobal(_header);
                _header = nint.Zero;
            }

            if (_buffer != nint.Zero)
            {
                Marshal.FreeHGlobal(_buffer);
                _buffer = nint.Zero;
            }
        }
    }

    // Native shapes for WAVEFORMATEX and WAVEHDR.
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

    // dwUser is a DWORD_PTR — pointer-sized (uint/DWORD here would skew the layout on x64).
    private struct WaveHdr
    {
        public nint Data;
        public uint BufferLength;
        public uint BytesRecorded;
        public nint User;
        public uint Flags;
        public uint Loops;
        public nint Next;
        public nint Reserved;
    }

    // Handle-typed params are nint (pointer-sized), as the 64-bit calling convention needs.
    [DllImport("winmm.dll")]
    private static extern int waveOutOpen(out nint hWaveOut, uint deviceId, ref WaveFormatEx format, nint callback, nint instance, uint flags);

    [DllImport("winmm.dll")]
    private static extern int waveOutPrepareHeader(nint hWaveOut, nint header, uint size);

    [DllImport("winmm.dll")]
    private static extern int waveOutWrite(nint hWaveOut, nint header, uint size);

    [DllImport("winmm.dll")]
    private static extern int waveOutUnprepareHeader(nint hWaveOut, nint header, uint size);

    [DllImport("winmm.dll")]
    private static extern int waveOutReset(nint hWaveOut);

    [DllImport("winmm.dll")]
    private static extern int waveOutClose(nint hWaveOut);

    [DllImport("winmm.dll")]
    private static extern int waveOutSetVolume(nint hWaveOut, uint volume);

    #endregion
}
