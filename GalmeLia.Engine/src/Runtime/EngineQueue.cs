/*
 * Wraps a channel so each queued item is counted in a shared EngineActivity. Post enters before
 * writing, consumers call Done after handling, and Close drains what is left so the count can
 * reach zero.
 */
using System.Threading.Channels;

namespace GalmeLia.Engine.Runtime;

internal sealed class EngineQueue<T>
{
    private readonly Channel<T> _channel;
    private readonly EngineActivity _activity;

    private EngineQueue(Channel<T> channel, EngineActivity activity)
    {
        _channel = channel;
        _activity = activity;
    }

    public static EngineQueue<T> Unbounded(
        UnboundedChannelOptions options,
        EngineActivity activity
    ) => new(Channel.CreateUnbounded<T>(options), activity);

    public static EngineQueue<T> Latest(
        BoundedChannelOptions options,
        EngineActivity activity
    ) => new(Channel.CreateBounded<T>(options, _ => activity.Leave()), activity);

    public ChannelReader<T> Reader => _channel.Reader;

    public void Post(T item)
    {
        _activity.Enter();
        // A rejected write, such as after Complete, undoes the Enter.
        if (!_channel.Writer.TryWrite(item)) _activity.Leave();
    }

    public void Done(int count = 1) => _activity.Leave(count);
    public void Complete() => _channel.Writer.TryComplete();

    public void Close()
    {
        Complete();
        int count = 0;
        while (_channel.Reader.TryRead(out _)) count++;
        _activity.Leave(count);
    }
}
