namespace BusinessFramework.Utils.Tasks;

/// <summary>
/// Work that is started later than it is set up, e.g. after the application has started.
/// </summary>
public sealed class DeferredTask
{
}
