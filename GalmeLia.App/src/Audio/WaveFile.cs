using System;
using System.Buffers.Binary;
using System.IO;

namespace GalmeLia.App.Audio;

/// <summary>
/// A decoded PCM .wav: format fields plus the raw sample data.
/// </summary>
public sealed class WaveFile
{
    public required ushort Channels { get; init; }
    public required uint SampleRate { get; init; }
    public required ushort BitsPerSample { get; init; }

    /// <summary>
    /// Raw PCM samples exactly as they appear in the data chunk.
    /// </summary>
    public required byte[] Data { get; init; }

    /// <summary>
    /// Byte width of one sample frame (all channels), which is what
    /// <c>WAVEFORMATEX</c> wants as its nBlockAlign.
    /// </summary>
    public ushort BlockAlign => (ushort)(Channels * BitsPerSample / 8);

    /// <summary>
    /// Bytes of audio per second at this format.
    /// </summary>
    public uint BytesPerSecond => SampleRate * BlockAlign;

    /// <summary>
    /// Parses a RIFF/WAVE stream. Returns null on anything that is not a
    /// supported file — the caller treats that as "no sound", never an error.
    /// </summary>
    public static WaveFile? Parse(Stream stream)
    {
        using MemoryStream buffer = new();
        stream.CopyTo(buffer);
        return Parse(buffer.ToArray());
    }

    /// <summary>
    /// Parses a complete RIFF/WAVE image held in memory. Returns null on
    /// anything that is not a supported file.
    /// </summary>
    public static WaveFile? Parse(ReadOnlySpan<byte> bytes)
    {
        // The 12-byte header is "RIFF", a size field, then "WAVE"; the size field itself is not
        // used.
        if (bytes.Length < 12 || !bytes[..4].SequenceEqual("RIFF"u8) || !bytes[8..12].SequenceEqual("WAVE"u8))
        {
            return null;
        }

        ushort channels = 0, bits = 0;
        uint rate = 0;
        bool fmtSeen = false;

        // Chunk walker: RIFF is a flat sequence of <id, size, payload> records.
        int offset = 12;
        // The walk stops when fewer than 8 bytes remain, so a trailing partial chunk header is
        // ignored.
        while (offset + 8 <= bytes.Length)
        {
            ReadOnlySpan<byte> id = bytes.Slice(offset, 4);
            uint size = BinaryPrimitives.ReadUInt32LittleEndian(bytes.Slice(offset + 4, 4));
            int payload = offset + 8;
            // An int plus a uint is evaluated as long, so a huge declared size cannot wrap. An
            // over-long chunk is cut to the bytes present, so a truncated data chunk still plays
            // what it holds.
            if (payload + size > bytes.Length)
            {
                size = (uint)(bytes.Length - payload);
            }

            // Channels sit at payload byte 2, the rate at 4 and bits per sample at 14; requiring
            // 16 bytes keeps all three reads in range.
            if (id.SequenceEqual("fmt "u8) && size >= 16)
            {
                channels = BinaryPrimitives.ReadUInt16LittleEndian(bytes.Slice(payload + 2, 2));
                rate = BinaryPrimitives.ReadUInt32LittleEndian(bytes.Slice(payload + 4, 4));
                bits = BinaryPrimitives.ReadUInt16LittleEndian(bytes.Slice(payload + 14, 2));
                fmtSeen = true;
            }
            else if (id.SequenceEqual("data"u8))
            {
                // The first data chunk ends the walk, and it must follow a fmt chunk with nonzero
                // fields.
                if (!fmtSeen || channels == 0 || bits == 0 || rate == 0)
                {
                    return null;
                }

                return new WaveFile
                {
                    Channels = channels,
                    SampleRate = rate,
                    BitsPerSample = bits,
                    Data = bytes.Slice(payload, (int)size).ToArray(),
                };
            }

            // Chunks are word-aligned; odd sizes carry one pad byte.
            offset = payload + (int)size + ((int)size & 1);
        }

        return null;
    }
}
