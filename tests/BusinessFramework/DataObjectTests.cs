/*
 * Tests a data object base class through Item, which has two required fields, and Tag, which is
 * keyed by a string. The validators take their messages from a resource type by property name and
 * report them through IDataErrorInfo. BeginEdit records a snapshot of the changed properties, and
 * CancelEdit restores the values and raises PropertyChanged. An unsaved object with a
 * reference-type id must still go into a HashSet.
 */
using System.ComponentModel;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Validation;

namespace CodeCruiser.Tests.BusinessFramework;

public class DataObjectTests
{
    /// <summary>
    /// The validators look these properties up by the name given in MessageTemplateResourceName, so
    /// each property's value becomes the reported message.
    /// </summary>
    public static class Messages
    {
        public static string NameRequired => "Name is required";
        public static string RegionRequired => "Region is required";
    }

    /// <summary>
    /// Shaped like the service's generated business objects (033).
    /// </summary>
    [Serializable]
    public sealed class Item : ClassicDataObject<int, Item>
    {
        private string _name;
        private int _regionId;

        public Item() { }
        /// <summary>
        /// This is the copy constructor behind Clone: base(origin) copies the base state first, and
        /// then both backing fields are copied.
        /// </summary>
        private Item(Item origin) : base(origin) { _name = origin._name; _regionId = origin._regionId; }
        public override Item Clone() => new(this);

        [RequiredValidator(MessageTemplateResourceType = typeof(Messages), MessageTemplateResourceName = nameof(Messages.NameRequired))]
        public string Name { get => _name; set => SetMemberAndMarkChanged(ref _name, value); }

        [RequiredValidator(MessageTemplateResourceType = typeof(Messages), MessageTemplateResourceName = nameof(Messages.RegionRequired))]
        public int RegionId { get => _regionId; set => SetMemberAndMarkChanged(ref _regionId, value); }
    }

    [Fact]
    public void RequiredFieldsReportTheResourceMessageUntilFilled()
    {
        // A whitespace-only Name is treated as missing, and RegionId, left at 0, also fails its
        // required check.
        var item = new Item { Name = "  " };
        IDataErrorInfo info = item;

        Assert.False(item.IsValid());
        Assert.Equal("Name is required", info[nameof(Item.Name)]);
        Assert.Equal("Region is required", info[nameof(Item.RegionId)]);

        item.Name = "A";
        item.RegionId = 3;
        Assert.True(item.IsValid());
        // A field that passes validation reports string.Empty rather than null.
        Assert.Equal(string.Empty, info[nameof(Item.Name)]);
    }

    [Fact]
    public void CancelEditRestoresValuesAndTheSnapshotListsTheChange()
    {
        var item = new Item { Name = "Old", RegionId = 1 };

        item.BeginEdit();
        item.Name = "New";
        // Only Name changed during the edit, so there is exactly one entry, holding the value from
        // before the edit and the new one.
        var change = Assert.Single(item.GetChangedProperties());
        Assert.Equal(("Old", "New"), (change.OldValue, change.NewValue));

        item.CancelEdit();
        Assert.Equal("Old", item.Name);
        Assert.False(item.IsEditing());
    }

    [Fact]
    public void CancelEditNotifiesListenersOfTheRestoredValue()
    {
        var item = new Item { Name = "Old" };
        var seen = new List<string>();
        item.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(Item.Name)) seen.Add(item.Name); };

        item.BeginEdit();
        item.Name = "New";
        item.CancelEdit();

        // The last notification sees "Old", so CancelEdit raises PropertyChanged after restoring
        // the value.
        Assert.Equal("Old", seen.Last());
    }

    [Serializable]
    public sealed class Tag : ClassicDataObject<string, Tag>
    {
        public Tag() { }
        private Tag(Tag origin) : base(origin) { }
        public override Tag Clone() => new(this);
    }

    [Fact]
    public void UnsavedObjectWithAReferenceTypeIdGoesIntoAHashSet()
    {
        // A new Tag's id is still the default for a string, and the set must hash the Tag anyway
        // and hold exactly one element.
        Assert.Single(new HashSet<Tag> { new Tag() });
    }
}
