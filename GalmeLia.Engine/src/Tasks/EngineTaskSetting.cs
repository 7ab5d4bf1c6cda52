using System.ComponentModel;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Base setting carrying the fields every engine task shares. Per-type subclasses add
/// only their own knobs.
/// </summary>
public abstract class EngineTaskSetting
{
    /// <summary>
    /// What this task is called in task lists; optional. Uniqueness is NOT enforced:
    /// <c>Id</c> remains the identity.
    /// </summary>
    [Category("Setting_Category_Task")]
    [DisplayName("Setting_Name")]
    public string Name { get; set; } = string.Empty;
}
