/*
 * Describes one block of a screen: its data source, the property and action descriptors it shows,
 * and an optional filter set. It also holds a ScreenBlockFactory bound to itself, created after
 * the other values are set. The sequences are stored as passed, and FilterSet stays null when no
 * filter is given.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Services;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenBlockDescriptor : IScreenBlockDescriptor
    {
        public ScreenBlockDescriptor(
            string dataSource,
            IEnumerable<IScreenBlockPropertyDescriptor> properties,
            IEnumerable<IScreenBlockActionDescriptor> actions,
            IFilterSetDescriptor filterSet = null)
        {
            DataSource = dataSource;
            Properties = properties;
            Actions = actions;
            FilterSet = filterSet;
            Factory = new ScreenBlockFactory(this);
        }


        public string DataSource { get; }

        public IEnumerable<IScreenBlockPropertyDescriptor> Properties { get; }

        public IEnumerable<IScreenBlockActionDescriptor> Actions { get; }

        public IFilterSetDescriptor FilterSet { get; }

        public IScreenBlockFactory Factory { get; }
    }
}
