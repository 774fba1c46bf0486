/*
 * String helpers for wizard code generation. They choose the name class by whether the wizard's
 * model is an entity, and build generic type argument lists from the model's code name, the entity
 * key type's code name and the parameters or wizard code name.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Common;


namespace SolveLix.CodeCruiser.Export.Data.Wizards.WinClient
{
	public static class WizardExportExtensions
	{
		public static string GetNameClass(this Wizard wizard)
		{
			return wizard.Model is IEntity ? "WizardNameWithKey" : "WizardName";
		}

		/// <summary>
		/// The key type is added only when includeKey is true and the model is an IEntity. With
		/// model "Order", key code name "int" and parameters "OrderParams", the result is
		/// "&lt;Order, int, OrderParams&gt;", or "&lt;Order, int&gt;" when the wizard has no
		/// parameters.
		/// </summary>
		public static string GetTypeParameters(this Wizard wizard, IExportDataTypeManager manager, bool includeKey = false)
		{
			string modelKeyDataTypeKeyName;
			if (includeKey && wizard.Model is IEntity entity)
			{
				modelKeyDataTypeKeyName = string.Format(", {0}", manager.GetTypeCodeName(entity.KeyDataTypeKey));
			}
			else
			{
				modelKeyDataTypeKeyName = String.Empty;
			}

			if (!wizard.HasParameters)
			{
				return string.Format("<{0}{1}>", wizard.Model.CodeName, modelKeyDataTypeKeyName);
			}

			return string.Format("<{0}{1}, {2}>", wizard.Model.CodeName, modelKeyDataTypeKeyName, wizard.ParametersCodeName);
		}

		/// <summary>
		/// Unlike GetTypeParameters, the key is added whenever the model is an entity, and the last
		/// argument is always the wizard's CodeName. For example, "&lt;Order, int, OrderWizard&gt;"
		/// for an entity, or "&lt;Order, OrderWizard&gt;" otherwise.
		/// </summary>
		public static string GetPresenterTypeParameters(this Wizard wizard, IExportDataTypeManager manager)
		{
			string modelKeyDataTypeKeyName;
			if (wizard.Model is IEntity entity)
			{
				modelKeyDataTypeKeyName = string.Format(", {0}", manager.GetTypeCodeName(entity.KeyDataTypeKey));
			}
			else
			{
				modelKeyDataTypeKeyName = String.Empty;
			}

			return string.Format("<{0}{1}, {2}>", wizard.Model.CodeName, modelKeyDataTypeKeyName, wizard.CodeName);
		}
	}
}
