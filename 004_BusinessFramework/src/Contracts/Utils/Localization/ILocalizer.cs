/*
 * Maps a value to its localized form; the input is contravariant and the output covariant.
 */
namespace BusinessFramework.Contracts.Utils.Localization;

public interface ILocalizer<in TIn, out TOut>
{
	TOut Localize(TIn value);
}
