/*
 * Maps one property descriptor to a grid column property by finding the data-source field whose
 * name matches the descriptor's Name and wrapping that field as the property's entity property. If
 * no field matches, it throws an exception naming the field and the data source. If several fields
 * share the name, the first one wins.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenBlockPropertyFactory : IScreenBlockPropertyFactory
    {
        private readonly ScreenBlockPropertyDescriptor _descriptor;

        public ScreenBlockPropertyFactory(ScreenBlockPropertyDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        public GridScreenBlockProperty Create(IEntity dataSource)
        {
            var field = dataSource.Fields.FirstOrDefault(f => f.Name == _descriptor.Name);

            if (field == null)
            {
                throw new Exception(string.Format("The '{0}' field of the '{1}' data source was not found",
                    _descriptor.Name, dataSource.Name));
            }
            
            return new GridScreenBlockProperty
            {
                EntityProperty = field
            };
        }
    }
}
