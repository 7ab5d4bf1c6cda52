/*
 * Hands out process-wide increasing string ids, the first being "1".
 */
using System.Threading;

namespace GalmeLia.Net.Sockets.Models;

public class FastWebTools
{
    private static int _lastId;

    public static string NextId() => Interlocked.Increment(ref _lastId).ToString();
}
