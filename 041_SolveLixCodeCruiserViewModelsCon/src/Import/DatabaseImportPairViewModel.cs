/*
 * Base for import rows that wrap a database object of type T, with an image chosen once at
 * construction.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
   public abstract class DatabaseImportPairViewModel<T> : ImportPairViewModel
       where T : class, IDatabaseObject
   {
      public sealed override NamedImage Image { get; }
      protected abstract string GetImageLink(string imageName);
      protected abstract string GetImage(T obj);
      protected abstract StringResource GetImageGroupName(T obj);
      /// <summary>
      /// The abstract image methods run inside this base constructor, before any derived
      /// constructor body, so overrides must not depend on derived-class fields set there.
      /// </summary>
      protected DatabaseImportPairViewModel(ImportPairViewModel parent, IImportPair pair)
          : base(parent, pair)
      {
         // Target is used when Source is null.
         var obj = Source ?? Target;
         Image = new NamedImage(GetImageLink(GetImage(obj)), GetImageGroupName(obj));
      }

      /// <summary>
      /// Direct casts throw InvalidCastException if the pair's object is not a T.
      /// </summary>
      protected T Source => (T)Pair.Source;

      protected T Target => (T)Pair.Target;
   }
}
