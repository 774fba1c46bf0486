/*
 * Base for MySQL import-pair view models over a database object type T. It fills in the image
 * hooks of the general database base class: a subclass gives only a resource key for each object.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import
{
    public abstract class MySQLImportPairViewModel<T> : DatabaseImportPairViewModel<T> where T : class, IDatabaseObject
    {
        /// <summary>
        /// Returns null for every MySQL import pair, so no schema is shown for these objects.
        /// </summary>
        public override string Schema => null;

        protected MySQLImportPairViewModel(ImportPairViewModel parent, IImportPair pair)
            : base(parent, pair)
        {
        }

        protected abstract string GetImageResName(T obj);

        protected sealed override string GetImageLink(string imageName)
        {
            return MySQLViewModelManager.ImageGroup.GetFullName(imageName);
        }

        /// <summary>
        /// Wraps the subclass's key as a string resource looked up on Properties.Resources. Being
        /// sealed, subclasses can vary only that key.
        /// </summary>
        protected sealed override StringResource GetImageGroupName(T obj)
        {
            return new StringResource(typeof(Properties.Resources), GetImageResName(obj));
        }
    }
}
