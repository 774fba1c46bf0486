/*
 * Describes a control placed on a generated form: its name and variable, position and size as
 * doubles, data binding details, text property, namespace lookup and attached ICustomData.
 * Variable, ControlProperties and BindingMember share their names with the members the editor
 * logics read through Control.Parent. Left, Top, Width, Height, Name, Variable, CustomData,
 * EntityClassName and EndsOnTheRightEdge are settable, and the rest are read-only.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    public interface IDesignerControl
    {
        bool Binding { get; }

        string BindingProperty { get; }

        string BindingSourceName { get; }

        ICustomData CustomData { get; set; }

        string DataSourceProperty { get; }

        bool EndsOnTheRightEdge { get; set; }

        string EntityClassName { get; set; }

        bool HasTextProperty { get; }

        double Height { get; set; }

        bool SupportInitialize { get; }

        double Left { get; set; }

        string Name { get; set; }

        string Namespace { get; }

        string GetNamespaceForDesigner(string moduleName);

        bool NeedInit { get; }

        string TextProperty { get; }

        string TextPropertyValue { get; }

        double Top { get; set; }

        string Variable { get; set; }

        double Width { get; set; }

        ControlProperties ControlProperties { get; }

        string PropertyName { get; }

        SolveLix.CodeCruiser.Data.Contracts.Wizards.BindingMember BindingMember { get; }
    }
}
