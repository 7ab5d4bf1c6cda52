namespace GalmeLia.Engine.Executors;

/// <summary>
/// Which executor class a stored row restores into.
/// </summary>
public enum EngineExecutorType : byte
{
    Runner = 0,
    Limit = 1,
}
