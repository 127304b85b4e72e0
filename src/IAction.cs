using System.Drawing;

/// <summary>
/// A toolbar item's action: whether it applies to an output kind, and its image for that kind.
/// </summary>
public interface IAction
{
    bool IsApplicable(OutputKind kind);
    Image GetImage(OutputKind kind);
}

/// <summary>
/// Holds per-item actions and answers image queries for each output kind.
/// </summary>
public interface IActionContainer
{
    bool HasActionImage(object key, OutputKind kind);
    Image GetActionImage(object key, OutputKind kind);
    int ActionCount { get; }
}
