using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Domain;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Domain
{
    /// <summary>
    /// <para>Contains a <see cref="IDomainGroupViewModel"/> that represents a <see cref="DomainGroup{DomainChildModel}"/>.</para>
    /// </summary>
    /// <typeparam name="T"><para>The type of the <see cref="DomainGroup{DomainChildModel}"/> that this <see cref="DomainGroupViewModel{T,TViewModel,TProperties}"/> defines.</para></typeparam>
    /// <typeparam name="TViewModel"><para> The type of the <see cref="DomainGroupViewModel{T,TViewModel,TProperties}"/>.</para></typeparam>
    /// <typeparam name="TProperties"><para> The type of <see cref="DomainGroupProperties{T,TViewModel}"/> that supplies the <see cref="DomainGroupViewModel{T,TViewModel,TProperties}"/> with additional property view models.</para></typeparam>
    public abstract class DomainGroupViewModel<T, TViewModel, TProperties>
        : BaseTreeViewModel<T, TProperties>, IDomainGroupViewModel
        where T : DomainGroup
        where TViewModel : IDomainGroupViewModel
        where TProperties : DomainGroupProperties<T, TViewModel>, new()
    {
        /// <summary>
        /// <para>Constructs a new instance of @"DomainGroupViewModel`3".</para>
        /// </summary>
        /// <param name="model">
        /// <para>The <see cref="DomainGroup{DomainChildModel}"/> that the <see cref="DomainGroupViewModel{T,TViewModel,TProperties}"/> defines.</para>
        /// </param>
        protected DomainGroupViewModel(T model) : base(model)
        {
        }

        /// <summary>
        /// <para>Gets whether the view model supports folders.</para>
        /// </summary>
        /// <returns>
        /// <para>Always returns <see langword="false"/>.</para>
        /// </returns>
        public override bool SupportFolders => false;

        ///<inheritdoc />
        public override bool IncludeToFullName => false;
    }
}
