/*
 * Tree item for a FileStorage model that also holds an expression processor given at construction.
 * A shared DefaultFileStorage instance is built on first use. It wraps a new FileStorage named
 * from DisplayResources.DefaultFileStorageItemName and has no expression processor.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.FileStorages;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.FileStorages;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using static SolveLix.CodeCruiser.ViewModels.Properties.DisplayResources;
using Resources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.FileStorages
{
    [AddNew(typeof(Resources), nameof(Resources.FileStorage), NameSuffix = "NewFileStorage", IconFileName = "file-storage")]
    public sealed class FileStorageViewModel
        : BaseTreeViewModel<FileStorage, FileStorageProperties>
    {
        /// <summary>
        /// The Lazy wrapper builds the instance on the first read, and every later read returns
        /// that same object.
        /// </summary>
        public static FileStorageViewModel DefaultFileStorage => _defaultFileStorage.Value;

        public FileStorageViewModel(FileStorage model, IFieldExpressionProcessor expressionProcessor)
            : base(model)
        {
            ExpressionProcessor = expressionProcessor;
        }

        public override string DefaultIconName => /* icon key */ "file-storage";

        public IFieldExpressionProcessor ExpressionProcessor { get; }

        public override string TypeName => Resources.FileStorageTypeName;

        public override string TypePluralName => Resources.FileStorageTypePluralName;

        /// <summary>
        /// Lazy&lt;T&gt; created this way uses its default thread-safe mode, so the factory runs
        /// once even if threads race.
        /// </summary>
        private static readonly Lazy<FileStorageViewModel> _defaultFileStorage = new Lazy<FileStorageViewModel>(() =>
        {
            var model = new FileStorage();
            model.Name = DefaultFileStorageItemName;
            // Because null is passed, ExpressionProcessor on the default instance is null, and
            // callers must handle that.
            return new FileStorageViewModel(model, null);
        });
    }
}
