/*
 * Describes an extra grid column by localized header and bound property name.
 */
using SolveLix.Common.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
   public sealed class ExtraGridColumn
   {
      private readonly StringResource _displayName;

      public ExtraGridColumn(StringResource displayName, string bindingPropertyName)
      {
         _displayName = displayName;
         BindingPropertyName = bindingPropertyName;
         // Columns start read-only; callers may set IsReadOnly afterwards.
         IsReadOnly = true;
      }

      /// <summary>
      /// Localized on every read, not cached.
      /// </summary>
      public string DisplayName => _displayName.GetLocalization();

      public bool IsReadOnly { get; set; }

      public string BindingPropertyName { get; private set; }
   }
}
