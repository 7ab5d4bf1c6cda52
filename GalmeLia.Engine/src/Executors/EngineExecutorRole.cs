namespace GalmeLia.Engine.Executors;

/// <summary>
/// The slot an executor takes on its worker; one executor per role.
/// </summary>
public enum EngineExecutorRole : byte
{
    Manual = 0,
    Entry = 1,
    Exit = 2,
}
