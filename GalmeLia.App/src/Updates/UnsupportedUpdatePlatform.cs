/*
 * Reports that updating is unsupported, gives an empty slug and extension, and throws
 * PlatformNotSupportedException for any verify or install request.
 */
using System;

namespace GalmeLia.App.Updates;

/// <summary>Platforms where GalmeLia is distributed but not updated, for now.</summary>
internal sealed class UnsupportedUpdatePlatform : IUpdatePlatform
{
    /// <summary>
    /// Checking this first avoids calling Verify or Install, which throw on every call here.
    /// </summary>
    public bool IsSupported => false;

    public string Slug => string.Empty;

    public string Extension => string.Empty;

    public void Verify(string packagePath) => throw new PlatformNotSupportedException("No update path on this OS.");

    public void Install(string packagePath) => throw new PlatformNotSupportedException("No update path on this OS.");
}
