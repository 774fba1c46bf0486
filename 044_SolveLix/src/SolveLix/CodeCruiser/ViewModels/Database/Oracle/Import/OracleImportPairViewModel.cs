/*
 * Serves as the base for Oracle import-pair view models, fixing the schema to null and resolving
 * images through the Oracle image group and the Oracle resource class.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.Oracle.Properties;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle.Import;
public abstract class OracleImportPairViewModel<T> : DatabaseImportPairViewModel<T> where T : class, IDatabaseObject
{
    public override string? Schema => null;

    protected sealed override string GetImageLink( string imageName )
    {
        return OracleViewModelManager.ImageGroup.GetFullName( imageName );
    }

    protected sealed override StringResource GetImageGroupName( T obj )
    {
        return new( typeof( Resources ), GetImageResName( obj ) );
    }

    /// <summary>
    /// Subclasses choose only the resource key for each object, and the sealed overrides wrap it as
    /// a StringResource over the Oracle Resources type.
    /// </summary>
    protected abstract string GetImageResName( T obj );

    protected OracleImportPairViewModel( ImportPairViewModel parent, IImportPair pair ) : base( parent, pair )
    {

    }
}
