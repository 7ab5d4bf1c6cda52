/*
 * Delegates for received raw payload bytes and for connection status changes.
 */
using System;
using GalmeLia.Net.Sockets.Models;

namespace GalmeLia.Net.Sockets;

public delegate void MessageEventHandler(ReadOnlySpan<byte> payload);
public delegate void StatusEventHandler(FastWebStatus status);
