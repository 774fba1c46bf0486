using System.Runtime.CompilerServices;

namespace SolveLix.Data.Contracts;

/// <summary>
/// Identifies one tree item model at runtime. Two keys are equal when they stand for the same
/// model instance, so keys can be compared, used in dictionaries and bound as selected values.
/// </summary>
public sealed class TreeItemKey : IEquatable<TreeItemKey>
{
    private readonly ITreeItemModel _model;

    public TreeItemKey(ITreeItemModel model)
    {
        _model = model;
    }

    public bool Equals(TreeItemKey? other) => other is not null && ReferenceEquals(_model, other._model);

    public override bool Equals(object? obj) => obj is TreeItemKey other && Equals(other);

    public override int GetHashCode() => RuntimeHelpers.GetHashCode(_model);

    public static bool operator ==(TreeItemKey? left, TreeItemKey? right) => left is null ? right is null : left.Equals(right);

    public static bool operator !=(TreeItemKey? left, TreeItemKey? right) => !(left == right);
}
