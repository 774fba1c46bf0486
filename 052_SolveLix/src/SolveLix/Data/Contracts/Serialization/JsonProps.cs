/*
 * Holds the property-name strings used when reading and writing the JSON form of the data
 * contracts, with nested classes for names that only certain object kinds carry. Names that start
 * with LinkPrefix "$" count as links for IsLink. ResolveLinkPropName and CreateLinkPropName strip
 * and add that prefix, so a name and its link flag convert both ways. Several constants are built
 * by concatenation, so changing a base constant also changes every constant derived from it.
 */
using System;

namespace SolveLix.Data.Contracts.Serialization
{
    public static class JsonProps
    {
        /// <summary>
        /// This is the only character IsLink tests for. Constants below that begin with "$" or are
        /// built from LinkPrefix follow the same link convention.
        /// </summary>
        public const string LinkPrefix = "$";

        public const string ObjType = "type";
        public const string DbMapping = "db";

        public const string RelativeTreePath = "relPath";
        public const string RelativeTreeFolders = "folders";

        /// <summary>
        /// This name already carries the "$" prefix literally, so ResolveLinkPropName("$name")
        /// returns "name" with isLink true.
        /// </summary>
        public const string Name = "$name";
        public const string DataType = "$datatype";
        public const string BaseDataType = "$datatype_base";
        public const string Source = "$source";
        public const string FileStorage = "$filestorage";
        public const string Formatting = "$format";
        public const string Wizard = "$wizard";

        public const string Service = "$service";
        public const string ServiceAction = "$action";

        public const string DomainGroup = "$domainGroup";

        public const string ExcludeFromExport = "exclude";

        public const string Hidden = "hidden";
        public const string ContinueLine = "continueLine";

        public const string DisplayName = "title";
        public const string Description = "desc";
        public const string DomainType = "domainType";
        public const string DomainHiddenOnScreen = "domainHiddenOnScreen";
        public const string Audit = "audit";
        public const string AuditChildren = "auditChildren";
        public const string Image = "img";
        public const string Filter = "filter";
        public const string Sorting = "sort";
        public const string SortingEnabled = "sortEnabled";
        public const string SortingOrder = "sortOrder";
        public const string DefaultImageColor = "imgClr";
        public const string ApplicableCondition = "cond";
        public const string Position = "pos";
        public const string Fields = "fields";
        public const string Indexes = "indexes";
        public const string Relations = "relations";
        public const string Parameters = "params";
        public const string Actions = "actions";
        public const string AdditionalProperties = "props";

        /// <summary>
        /// Returns the name without its leading "$" and reports through isLink whether one was
        /// there. "$source" gives "source" and true, and "title" gives "title" and false. Null or
        /// empty input comes back unchanged with false.
        /// </summary>
        public static string ResolveLinkPropName(string link, out bool isLink)
        {
            isLink = IsLink(link);
            if (!isLink)
                return link;
            return link.Substring(1);
        }

        /// <summary>
        /// Inverse of ResolveLinkPropName: "name" becomes "$name" by default, and isLink false
        /// returns the name untouched. A name read with ResolveLinkPropName can be written back
        /// using the flag it reported.
        /// </summary>
        public static string CreateLinkPropName(string name, bool isLink = true)
        {
            if (!isLink)
                return name;
            return LinkPrefix + name;
        }

        /// <summary>
        /// Null and empty text are rejected first, because calling StartsWith on a null reference
        /// throws.
        /// </summary>
        private static bool IsLink(string link)
        { return link != null && link.Length > 0 && link.StartsWith(LinkPrefix); }

        public static class ActionImplementation
        {
            /// <summary>
            /// Derived from DataType, so the value is "$datatype_return".
            /// </summary>
            public const string ReturnDataType = DataType + "_return";
        }
        public static class BlockRegion
        {
            public const string Block = "block";
        }

        public static class ComboBoxProperties
        {
            /// <summary>
            /// Both names are links: "$value" and "$display".
            /// </summary>
            public const string ValueMember = LinkPrefix + "value";
            public const string DisplayMember = LinkPrefix + "display";
        }

        public static class DataObjectProperty
        {
            /// <summary>
            /// The value is "$datatype_override", a link name.
            /// </summary>
            public const string SpecialDataType = LinkPrefix + "datatype_override";
        }

        public static class DataQueryProperty
        {
            /// <summary>
            /// Path is a link ("$path") but Expression is plain ("expr"), so ResolveLinkPropName
            /// strips only Path.
            /// </summary>
            public const string Path = LinkPrefix + "path";
            public const string Expression = "expr";
        }

        public static class FilterSet
        {
            public const string And = "and";
            public const string Or = "or";
        }

        public static class Input
        {
            public const string Value = "value";
        }

        public static class PropertyControl
        {
            public const string Binding = LinkPrefix + "binding";
        }

        public static class Relation
        {
            /// <summary>
            /// Parent and Child carry the link prefix, and the navigation names extend them to
            /// "$parntNavProp" and "$childNavProp". Relation.Fields is "$fields", which differs
            /// from the outer plain Fields "fields".
            /// </summary>
            public const string Parent = LinkPrefix + "parnt";
            public const string Child = LinkPrefix + "child";
            public const string NavToParent = Parent + "NavProp";
            public const string NavToChild = Child + "NavProp";
            public const string Fields = LinkPrefix + "fields";
        }

        public static class SplitContainer
        {
            public const string Panel1 = "panel1";
            public const string Panel2 = "panel2";
        }

        public static class TabLayout
        {
            public const string Tabs = "tabs";
        }

        public static class TypeBased
        {
            public const string Default = "default";
            /// <summary>
            /// Link form of Default, so the value is "$default".
            /// </summary>
            public const string DefaultLink = LinkPrefix + Default;
        }

        public static class WizardItemOwner
        {
            public const string Pages = "pages";
        }
    }
}
