using System.Collections;

namespace GalmeLia.Replay.Tape;

/// <summary>
/// A read-only list over a copy of the collection it was built from, so a tape cannot be changed
/// after it is read.
/// </summary>
public sealed class Bounded<T>(IEnumerable<T> items) : IReadOnlyList<T>
{
    private readonly T[] _items = [.. items];

    public T this[int index] => _items[index];

    public int Count => _items.Length;

    public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)_items).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
}
