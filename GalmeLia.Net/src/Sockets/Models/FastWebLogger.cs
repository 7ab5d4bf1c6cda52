/*
 * Adds the prefix to each message and passes info and error messages, errors with an optional
 * exception, to the supplied callbacks.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace GalmeLia.Net.Sockets.Models;

public class FastWebLogger(string prefix, Action<string> infoFunc, Action<string, Exception?> errorFunc, bool raw= false)
{
    public bool Raw { get; } = raw;

    public void Info(string message){
        infoFunc(prefix + message);
    }

    public void Error(string message, Exception? exception = null){
        errorFunc(prefix + message, exception);
    }
}
