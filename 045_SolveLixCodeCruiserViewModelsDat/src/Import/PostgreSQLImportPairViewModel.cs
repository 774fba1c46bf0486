/*
 * Base class for PostgreSQL import pair view models. Schema is always null, and both image hooks
 * are sealed, so subclasses only give a resource name per object. That name is wrapped as a
 * StringResource over this assembly's Resources, and image names are expanded through the
 * PostgreSQL image group.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import
{
    public abstract class PostgreSQLImportPairViewModel<T> : DatabaseImportPairViewModel<T> where T : class, IDatabaseObject
    {
        protected PostgreSQLImportPairViewModel(ImportPairViewModel parent, IImportPair pair)
            : base(parent, pair)
        {
        }

        /// <inheritdoc />
        public override string Schema => null;

        /// <summary>
        /// Returns the resource key that becomes the object's image group name.
        /// </summary>
        protected abstract string GetImageResName(T obj);

        /// <inheritdoc />
        protected sealed override string GetImageLink(string imageName)
        {
            return PostgreSQLViewModelManager.ImageGroup.GetFullName(imageName);
        }

        /// <inheritdoc />
        protected sealed override StringResource GetImageGroupName(T obj)
        {
            return new StringResource(typeof(Resources), GetImageResName(obj));
        }
    }
}
