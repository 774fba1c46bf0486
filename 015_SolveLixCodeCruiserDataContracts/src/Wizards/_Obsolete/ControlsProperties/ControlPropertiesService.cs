/*
 * Exposes the template factory as a service. Unlike the static factory, it rejects a null template
 * with ArgumentNullException, and an unmatched template still yields null.
 */
using System;
using System.Text.Json;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    public sealed class ControlPropertiesService : IControlPropertiesService
    {
        public ControlProperties? CreateControlProperties(IControlTemplate? template)
        {
            if (template is not null)
                return ControlProperties.Create(template);
            throw new ArgumentNullException(nameof(template));
        }
    }
}
