/*
 * Presents a computed data-query property in the property grid, forwarding each value to the
 * underlying Model and raising change notifications for bound editors. Changing the expression
 * type resets the data type to string and clears the expression, so no expression written for the
 * old type is kept. Expression text is checked by the view model's expression processor against
 * the parent data query's primary entity, the global contexts, the types manager and the current
 * expression type before it is stored. Read and update permissions put the entity-derived
 * permission ahead of the base set.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Common.Security;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries
{
    public sealed class ComputedDataQueryPropertyProperties : DataQueryPropertyProperties<ComputedDataQueryProperty, ComputedDataQueryPropertyViewModel>
    {
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ExpressionType), Description = nameof(DisplayResources.ExpressionTypeDesc), GroupName = "Basic", Order = 2)]
        [EnumTupleGUIComboBox(ItemsSourceBinding = nameof(ExpressionTypeList))]
        public new ExpressionType ExpressionType
        {
            get => Model.ExpressionType;
            set
            {
                Model.ExpressionType = value;
                // This assignment goes through the Type setter, so it also raises the Type and
                // DataTypeDescriptor notifications.
                Type = typeof(string).GetHandle();
                // Null takes the early return in ValidateExpression, so this reset cannot fail
                // validation.
                Expression = null;
                OnPropertyChanged();
                // IsPlainExpression is derived from ExpressionType and has no setter, so bound
                // controls only refresh if it is announced here.
                OnPropertyChanged(nameof(IsPlainExpression));
            }
        }

        [Browsable(false)]
        public List<Tuple<string, ExpressionType>> ExpressionTypeList => EnumComboBoxHelper.ExpressionTypes;

        [GUIComboBoxDataTypes(ItemsSourceBinding = nameof(Types))]
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Type), Description = nameof(DisplayResources.TypeDesc), GroupName = "Basic", Order = 5)]
        public new DataTypeHandle Type
        {
            get => Model.GetDataType(TypesManager);
            set
            {
                // An empty handle is rejected before the model is touched, so the previous type
                // stays in place.
                if (value.IsEmpty)
                {
                    throw new ValidationException("Can't be empty");
                }

                Model.SetDataType(value);
                OnPropertyChanged();
                OnPropertyChanged(nameof(DataTypeDescriptor));
            }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Expression), Description = nameof(DisplayResources.ExpressionDesc), GroupName = "Basic", Order = 5)]
        public new string? Expression
        {
            get => Model.Expression;
            set
            {
                // The expression is validated before the model is updated, so a rejected
                // expression is not stored; the grid shows the exception while the text remains
                // editable.
                ValidateExpression(value);
                Model.Expression = value;
                OnPropertyChanged();
            }
        }

        [Browsable(false)]
        public bool IsPlainExpression => ExpressionType == ExpressionType.Plain;

        [Browsable(false)]
        public IEnumerable<DataTypeDescriptor> Types => TypesCollectionManager.ComputedDataQueryPropertyDataTypes;

        #region Validations

        private void ValidateExpression(string? origin)
        {
            // Null or empty text skips validation, which lets the user clear the expression.
            if (string.IsNullOrEmpty(origin))
            {
                return;
            }

            var parentViewModel = ViewModel.GetParent<DataQueryViewModel>();

            var result = ViewModel
                .ExpressionProcessor
                .ValidateExpression(origin, parentViewModel.Model.PrimaryEntity, GetGlobalContexts(), TypesManager, ExpressionType);

            if (!result.IsSuccess)
            {
                // Each message goes on its own line, so two messages become one two-line exception
                // text.
                ThrowsValidationException(string.Join("\r\n", result.Messages));
            }
        }

        #endregion

        #region Permissions

        /// <summary>
        /// Union places FromEntity first and drops it from the base list if it is already there.
        /// </summary>
        [Browsable(false)]
        public override IEnumerable<IPermissionItem> ReadPermissions => new FromParentPermissionItem[] { FromParentPermissionItem.FromEntity }.Union(base.ReadPermissions);

        [Browsable(false)]
        public override IEnumerable<IPermissionItem> UpdatePermissions => new FromParentPermissionItem[] { FromParentPermissionItem.FromEntity }.Union(base.UpdatePermissions);

        #endregion
    }
}
