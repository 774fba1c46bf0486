/*
 * Shows one compared property, with its name and its source and target values formatted by the
 * property's descriptor.
 */
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
   public sealed class ComparedPropertyViewModel : NotifyObject
   {
      private readonly IComparedProperty _property;
      private readonly IObjectPropertyDescriptor _descriptor;

      public ComparedPropertyViewModel(IComparedProperty property, IObjectPropertyDescriptor descriptor)
      {
         _property = property;
         _descriptor = descriptor;
      }

      public CompareStatus Status => _property.Status;

      public string Name => _descriptor.DisplayName;

      /// <summary>
      /// Read through on every access with no caching; this class raises no change notifications of
      /// its own.
      /// </summary>
      public string SourceValue => _descriptor.GetDisplayValue(_property.SourceValue);

      public string TargetValue => _descriptor.GetDisplayValue(_property.TargetValue);
   }
}
