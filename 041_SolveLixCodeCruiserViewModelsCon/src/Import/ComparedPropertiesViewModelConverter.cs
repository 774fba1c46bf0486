/*
 * Turns compared properties into display view models by looking up a descriptor for each property.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.ObjectProperties;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
   public sealed class ComparedPropertiesViewModelConverter : IComparedPropertiesViewModelConverter
   {
      public ComparedPropertiesViewModelConverter(IObjectPropertyDescriptors objectPropertyDescriptors)
      {
         ObjectPropertyDescriptors = objectPropertyDescriptors;
      }

      private IObjectPropertyDescriptors ObjectPropertyDescriptors { get; }

      public IEnumerable<ComparedPropertyViewModel> Convert(IEnumerable<IComparedProperty> properties)
      {
         // Select is deferred, so descriptors are looked up only while the result is enumerated,
         // and again on each new enumeration.
         return properties.Select(property => new ComparedPropertyViewModel(property, ObjectPropertyDescriptors.GetDescriptor(property)));
      }
   }
}
