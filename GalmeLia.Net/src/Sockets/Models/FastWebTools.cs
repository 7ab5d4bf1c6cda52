/*
 * Hands out process-wide sequential string ids, starting at "1", via Interlocked.
 */
namespace GalmeLia.Net.Sockets.Models;

public class FastWebTools
{
  private static int _lastId;

  /// <summary>
  /// 返回 id
  /// </summary>
  public static string NextId() => Interlocked.Increment(ref _lastId).ToString();

}
