/*
 * A screen item that holds one screen block and takes its supported actions and entity fields from
 * that block. The block is written to JSON under the name "block", and the serialization hooks
 * pass through to the block. When copying from another region, an inline block is cloned and any
 * other block is shared by reference.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.ScreenBlocks;

namespace SolveLix.CodeCruiser.Data.Screens;

[Serializable]
[AsResolveFactoryParameter]
public sealed class BlockRegion : ScreenItem
{
    /// <summary>
    /// Backing field for both properties, so JSON and code always see the same block.
    /// </summary>
    private IScreenBlock _screenBlock;

    public BlockRegion()
    {
    }

    private BlockRegion(BlockRegion origin, ICloneContext context) : base(origin, context)
    {
    }

    [JsonPropertyName("block")]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    [JsonInclude]
    internal IScreenBlock ScreenBlockForSerialization
    {
        get => _screenBlock;
        set => _screenBlock = value;
    }

    [JsonIgnore]
    public IScreenBlock ScreenBlock
    {
        get => _screenBlock;
        set => _screenBlock = value;
    }

    [JsonIgnore]
    public override ScreenItemType Type => ScreenItemType.BlockRegion;

    [JsonIgnore]
    public override ActionType[] SupportedActionTypes => ScreenBlock?.SupportedActionTypes ?? [];

    protected override void HandleBeforeForceAddItemToContext(ScreenItem item)
    {
        // Throws InvalidCastException if item is any other screen item type.
        var other = (BlockRegion)item;

        if (other.ScreenBlock != null)
        {
            // Cloning inline blocks keeps the two regions from sharing them. If the other region
            // has no block, this region keeps its current one.
            ScreenBlock = other.ScreenBlock.Inline ? other.ScreenBlock.Clone() : other.ScreenBlock;
        }
    }

    /// <summary>
    /// Empty when the block, its data source or its entity is missing.
    /// </summary>
    public IEnumerable<IEntityField> GetFields() => ScreenBlock?.DataSource?.Entity?.Fields ?? [];

    public override string ToString() => base.ToString() + "(" + ScreenBlock?.DataSource?.Name + ")";

    public override IScreenItem Clone(ICloneContext cloneContext) => new BlockRegion(this, cloneContext);

    /// <summary>
    /// A null block skips the call. A block that does not implement the interface throws
    /// InvalidCastException; the same holds for the two hooks below.
    /// </summary>
    internal override void BeforeJsonSerializationInternal(ScreenJsonSerializationContext context) => ((ICustomJsonSerializable<IScreenBlockJsonSerializationContext>)ScreenBlock)?.BeforeJsonSerialization(context);

    internal override void AfterJsonDeserializationInternal(ScreenJsonSerializationContext context, JsonSerializerOptions options) => ((ICustomJsonSerializable<IScreenBlockJsonSerializationContext>)ScreenBlock)?.AfterJsonDeserialization(context, options);

    internal override void CleanUpJsonSerializationInternal() => ((ICustomJsonSerializable<IScreenBlockJsonSerializationContext>)ScreenBlock)?.CleanUp();
}
