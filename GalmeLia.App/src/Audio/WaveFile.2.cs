using System.Buffers.Binary;

namespace GalmeLia.App.Audio;

/// <summary>
/// Just enough of the RIFF format to play the sounds: the interleaved PCM and what it is.
/// The engine never writes a wav, so this stays local to the app that plays one.
/// </summary>
public sealed class WaveFile
{
    public required ushort Channels { get; init; }
    public required uint SampleRate { get; init; }
    public required ushort BitsPerSample { get; init; }
    public required byte[] Data { get; init; }

    /// <summary>
    /// Bytes per frame across all channels. For example, 2 channels × 16 bits / 8 = 4.
    /// </summary>
    public ushort BlockAlign => (ushort)(Channels * BitsPerSample / 8);

    /// <summary>
    /// For example, 44100 Hz × 4 bytes per frame = 176400 bytes per second.
    /// </summary>
    public uint BytesPerSecond => SampleRate * BlockAlign;

    /// <summary>Null when the bytes are not a wave file this player can read.</summary>
    public static WaveFile? Parse(Stream stream)
    {
        using MemoryStream buffer = new();
        stream.CopyTo(buffer);
        return Parse(buffer.ToArray());
    }

    public static WaveFile? Parse(ReadOnlySpan<byte> bytes)
    {
        // The layout is "RIFF", a four-byte size that is not read here, then "WAVE". Chunks start
        // at byte 12.
        if (bytes.Length < 12 || !bytes[..4].SequenceEqual("RIFF"u8) || !bytes[8..12].SequenceEqual("WAVE"u8))
            return null;

        ushort channels = 0;
        ushort bits = 0;
        uint rate = 0;
        bool formatSeen = false;

        int offset = 12;
        while (offset + 8 <= bytes.Length)
        {
            ReadOnlySpan<byte> id = bytes.Slice(offset, 4);
            uint size = BinaryPrimitives.ReadUInt32LittleEndian(bytes.Slice(offset + 4, 4));
            int body = offset + 8;

            // A chunk claiming more bytes than remain is cut to what is present. A truncated file
            // therefore gives a shorter data chunk rather than null. The int and uint operands add
            // as long, so a huge size cannot wrap.
            if (body + size > bytes.Length)
                size = (uint)(bytes.Length - body);

            // Within the fmt body, channels sit at offset 2, the sample rate at 4 and bits per
            // sample at 14.
            if (id.SequenceEqual("fmt "u8) && size >= 16)
            {
                channels = BinaryPrimitives.ReadUInt16LittleEndian(bytes.Slice(body + 2, 2));
                rate = BinaryPrimitives.ReadUInt32LittleEndian(bytes.Slice(body + 4, 4));
                bits = BinaryPrimitives.ReadUInt16LittleEndian(bytes.Slice(body + 14, 2));
                formatSeen = true;
            }
            else if (id.SequenceEqual("data"u8))
            {
                // The fmt chunk must come before data. A data chunk seen first makes the file
                // unreadable.
                if (!formatSeen || channels == 0 || bits == 0 || rate == 0)
                    return null;

                return new WaveFile
                {
                    Channels = channels,
                    SampleRate = rate,
                    BitsPerSample = bits,
                    Data = bytes.Slice(body, (int)size).ToArray(),
                };
            }

            // Chunks are padded to an even length. A 7-byte chunk advances 8 + 7 + 1 = 16 bytes.
            offset = body + (int)size + (int)(size & 1);
        }

        return null;
    }
}
