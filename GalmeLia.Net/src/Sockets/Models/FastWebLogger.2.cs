/*
 * Wraps two string callbacks so each info or error message reaches them with a fixed prefix in
 * front.
 */
using System;

namespace GalmeLia.Net.Sockets.Models
{
    public class FastWebLogger
    {
        private readonly Action<string> _infoFunc;
        private readonly Action<string> _errorFunc;

        public FastWebLogger(string prefix, Action<string> infoFunc, Action<string> errorFunc)
        {
            // Plain concatenation: prefix "ws: " with message "open" reaches infoFunc as "ws:
            // open".
            _infoFunc = (msg) => infoFunc(prefix + msg);
            _errorFunc = (msg) => errorFunc(prefix + msg);
        }

        public void Info(string message)
        {
            _infoFunc(message);

        }
        public void Error(string message)
        {
            _errorFunc(message);
        }
    }
}
