namespace BusinessFramework.Contracts.GuiSettings.Fields.Aggregations;

/// <summary>
/// Stored by name in Field.Aggregation.
/// </summary>
public enum FieldAggregationType
{
    None,
    Count,
    Sum,
    Min,
    Max,
    Avg
}
