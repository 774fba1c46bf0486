/*
 * Turns a legacy property control into a description of a wizard page editor. The control's GUI
 * name is looked up in the control set templates. An enum-typed bound member, a status control or
 * status properties take precedence over that name. Otherwise a switch on the name picks the
 * editor type, its property list and, for combo boxes, an OData source path. ConvertToHtmlTag
 * classifies controls the same way but yields only a short type tag. Enum options are built from
 * the enum's values, using descriptions, unwrapped JSON constants and hex colors.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;


namespace SolveLix.CodeCruiser.Export.Data.Wizards
{
   /// <summary>
   /// Instances come only from the static Convert overloads, because the constructor is private.
   /// </summary>
   public class WizardPageEditorExport
   {
      /// <summary>
      /// Without typesManager, enum detection rests only on the control name or StatusProperties.
      /// </summary>
      public static string ConvertToHtmlTag(PropertyControl control, IControlSet controlSet, IDataTypeManager typesManager = null)
      {
         // A missing control set, template set, control or matching template leaves the name null,
         // which ends in the default "string" tag.
         var guiControlName = controlSet?.ControlTemplates == null ? null : control?.GetGUIControl(controlSet.ControlTemplates)?.Name;

         var enumType = TryResolveEnumType(control?.Member, typesManager);
         // This check runs before the switch, so a CcComboBox bound to an enum-typed member yields
         // "enum", not "relation".
         if (enumType != null ||
             string.Equals(guiControlName, "CcStatus", StringComparison.OrdinalIgnoreCase) ||
             control?.Properties is StatusProperties)
         {
            return "enum";
         }

         switch (guiControlName)
         {
            case "CcTextEditor":
            case "CcMaskedTextEditor":
               return "string";

            case "CcMultilineTextEditor":
               return "longText";

            case "CcCheckBox":
               return "boolean";

            case "CcDateEditor":
               // When Properties is not DateTimeEditorProperties, Format is null and the tag falls
               // back to "date".
               var dateEditorFormat = (control.Properties as DateTimeEditorProperties)?.Format;
               if (dateEditorFormat.HasValue)
               {
                  switch (dateEditorFormat.Value)
                  {
                     case DateTimeEditorFormat.DateTime:
                     case DateTimeEditorFormat.DateFullTime:
                        return "datetime";

                     case DateTimeEditorFormat.Date:
                     default:
                        return "date";
                  }
               }
               return "date";

            case "CcNumericEditor":
               return "number";

            case "CcPercentEditor":
               return "percent";

            case "CcCurrencyEditor":
               return "currency";

            case "CcComboBox":
               var comboBoxProperties = control?.Properties as ComboBoxProperties;
               // A combo box without ComboBoxProperties, or without the search flag, is tagged
               // "enum".
               return comboBoxProperties?.IsSearchControl == true ? "relation" : "enum";

            case "CcDynamicSearchComboBox":
               return "relation";

            case "PictureControl":
               return "image";

            case "CcFileUploader":
               return "file";

            case "CcLinkLabel":
               return "url";

            default:
               return "string";
         }
      }

      /// <summary>
      /// Возвращает путь OData-источника combobox по CodeName сущности, дополненный
      /// $select для полей значения и отображения.
      /// </summary>
	  private static string BuildComboBoxODataDataSourcePath(ComboBoxProperties controlProperties)
	  {
		 var entityCodeName = controlProperties?.Source?.Entity?.CodeName;
		 if (string.IsNullOrEmpty(entityCodeName))
			return null;

		 var path = entityCodeName;
		 var valueMember = controlProperties.ValueMember?.CodeName;
		 var displayMember = controlProperties.DisplayMember?.CodeName;
		 // Trace: entity "Client", value "Id" and display "Name" give "Client?$select=Id,Name". A
		 // display equal to the value gives "Client?$select=Id". When both are empty the result is
		 // just "Client".
		 if (!string.IsNullOrEmpty(valueMember) || !string.IsNullOrEmpty(displayMember))
		 {
			var selectFields = new List<string>(2);
			if (!string.IsNullOrEmpty(valueMember))
			   selectFields.Add(valueMember);
			// The display field is compared ordinally, so "id" and "Id" both stay in the select
			// list.
			if (!string.IsNullOrEmpty(displayMember) && !string.Equals(displayMember, valueMember, StringComparison.Ordinal))
			   selectFields.Add(displayMember);
			if (selectFields.Count > 0)
			   path = string.Concat(path, "?$select=", string.Join(",", selectFields));
		 }

		 return path;
	  }

		/// <summary>
		/// This overload passes no types manager, so an enum member type is not detected here.
		/// </summary>
		public static WizardPageEditorExport Convert(string name, PropertyControl control, IControlSet controlSet)
      {
         return Convert(name, control, controlSet, null);
      }

      /// <summary>
      /// A null name becomes empty, and ResourceKey holds the control object itself. Members holds
      /// the bound member, or is empty when there is none.
      /// </summary>
      public static WizardPageEditorExport Convert(string name, PropertyControl control, IControlSet controlSet, IDataTypeManager typesManager)
      {
         var member = control?.Member;
         var guiControlName = controlSet?.ControlTemplates == null ? null : control?.GetGUIControl(controlSet.ControlTemplates)?.Name;

         var enumType = TryResolveEnumType(member, typesManager);
         if (enumType != null || 
             string.Equals(guiControlName, "CcStatus", StringComparison.OrdinalIgnoreCase) ||
             control?.Properties is StatusProperties)
         {
            // Render is non-raw, so its quoted text is emitted verbatim. When detection came from
            // the status control alone, enumType is null and EnumOptions is empty.
            return new WizardPageEditorExport(name ?? string.Empty, control?.IsReadOnly == true, control?.IsEndLine == true)
            {
               ResourceKey = control,
               Type = WizardPageEditorType.Enum,
               Members = member == null ? Array.Empty<BindingMember>() : new[] { member },
               Properties = new[] { new WizardPageEditorPropertyExport("Render", "\"enum\"", false) },
               EnumOptions = BuildEnumOptions(enumType)
            };
         }

         WizardPageEditorType type;
         WizardPageEditorPropertyExport[] properties;
         string comboBoxDataSourcePath = null;

			switch (guiControlName)
         {
            case "CcMaskedTextEditor":
               type = WizardPageEditorType.Text;
               properties = new[]
                                   {
                                       new WizardPageEditorPropertyExport("Mask", null),
                                       new WizardPageEditorPropertyExport("MaxLength", null)
                                   };
               break;

            case "CcMultilineTextEditor":
               var multiLineProperties = control.Properties as MultiLineProperties;
               type = WizardPageEditorType.Text;
               properties = new[]
                                   {
                                       new WizardPageEditorPropertyExport("MaxLength", null),
                                       new WizardPageEditorPropertyExport("IsMultiline", true),
                                       new WizardPageEditorPropertyExport("LineCount", multiLineProperties?.LineCount ?? 1)
                                   };
               break;

            case "CcTextEditor":
               type = WizardPageEditorType.Text;
               properties = new[] { new WizardPageEditorPropertyExport("MaxLength", null) };
               break;

            case "CcCheckBox":
               type = WizardPageEditorType.Boolean;
               properties = new[] { new WizardPageEditorPropertyExport("IsThreeState", false) };
               break;

            case "CcDateEditor":
               type = WizardPageEditorType.DateTime;
               // Null Properties is replaced by defaults. The format's enum name, for example
               // Date, becomes the non-raw code text "DateTimeWizardPageEditorType.Date".
               var dateEditorProperties = (DateTimeEditorProperties)control.Properties ?? new DateTimeEditorProperties();
               properties = new[] { new WizardPageEditorPropertyExport("EditType", $"DateTimeWizardPageEditorType.{dateEditorProperties.Format.ToString("G")}", false) };
               break;

            // Percent editors share the Number type. A step of 0 becomes 1, while a step such as
            // 0.5 is kept.
            case "CcNumericEditor":
            case "CcPercentEditor":
               type = WizardPageEditorType.Number;
               var numericEditorProperties = (NumericEditorProperties)control.Properties ?? new NumericEditorProperties();
               properties = new[] { new WizardPageEditorPropertyExport("Step", numericEditorProperties.Step == 0 ? 1 : numericEditorProperties.Step) };
               break;

            case "CcCurrencyEditor":
               type = WizardPageEditorType.Number;
               var currencyEditorProperties = (CurrencyEditorProperties)control.Properties ?? new CurrencyEditorProperties();
               string currency;
               // Any other currency format throws ArgumentOutOfRangeException, which stops the
               // whole conversion.
               switch (currencyEditorProperties.Format)
               {
						case CurrencyFormat.Us:
							currency = "us-dollar";
                     break;

						case CurrencyFormat.Euro:
							currency = "euro";
                     break;

						case CurrencyFormat.Ruble:
							currency = "rus-ruble";
                     break;

                  default:
                     throw new ArgumentOutOfRangeException();
               }
               properties = new[]
                                   {
                                       new WizardPageEditorPropertyExport("Step", 0.01),
                                       new WizardPageEditorPropertyExport("Currency", currency)
                                   };
               break;

            case "CcComboBox":
               type = WizardPageEditorType.ComboBox;
               var comboBoxProperties = control?.Properties as ComboBoxProperties;
               // ValueField and DisplayField take the members' code names, which may be null.
               comboBoxDataSourcePath = BuildComboBoxODataDataSourcePath(comboBoxProperties);
               var valueMember = comboBoxProperties?.ValueMember?.CodeName;
               var displayMember = comboBoxProperties?.DisplayMember?.CodeName;
               properties = new[]
                                   {
                                       new WizardPageEditorPropertyExport("ValueField", valueMember),
                                       new WizardPageEditorPropertyExport("DisplayField", displayMember)
                                   };
               break;

            case "CcDynamicSearchComboBox":
               type = WizardPageEditorType.DynamicComboBox;
               var dynamicComboBoxProperties = control?.Properties as ComboBoxProperties;
               comboBoxDataSourcePath = BuildComboBoxODataDataSourcePath(dynamicComboBoxProperties);
               var vMember = dynamicComboBoxProperties?.ValueMember?.CodeName;
               var dMember = dynamicComboBoxProperties?.DisplayMember?.CodeName;
               properties = new[]
                                   {
                                       new WizardPageEditorPropertyExport("ValueField", vMember),
                                       new WizardPageEditorPropertyExport("DisplayField", dMember),
                                       new WizardPageEditorPropertyExport("StartSearchAfterTypedSymbols", 3)
                                   };
               break;

				// Pictures, file uploads and links all map to BinaryData with no properties.
				case "PictureControl":
					type = WizardPageEditorType.BinaryData;
					properties = Array.Empty<WizardPageEditorPropertyExport>();
					break;

				case "CcFileUploader":
					type = WizardPageEditorType.BinaryData;
					properties = Array.Empty<WizardPageEditorPropertyExport>();
					break;

				case "CcLinkLabel":
					type = WizardPageEditorType.BinaryData;
					properties = Array.Empty<WizardPageEditorPropertyExport>();
					break;

				// These controls end up with the same Unknown type and empty properties as
				// unlisted names.
				case "CcRadioButton":
				case "GridEditorControl":
				case "DoubleListControl":
				case "BinaryDataControl":
				case "CcLabel":
                  type = WizardPageEditorType.Unknown;
                  properties = Array.Empty<WizardPageEditorPropertyExport>();
                  break;

				case "GridEditorControlView":
					type = WizardPageEditorType.Grid;
					properties = Array.Empty<WizardPageEditorPropertyExport>();
               break;

            default:
               type = WizardPageEditorType.Unknown;
               properties = Array.Empty<WizardPageEditorPropertyExport>();
               break;
         }

         return new WizardPageEditorExport(name ?? string.Empty, control?.IsReadOnly == true, control?.IsEndLine == true)
         {
            ResourceKey = control,
            Type = type,
				Members = member == null ? Array.Empty<BindingMember>() : new[] { member },
            Properties = properties,
            ComboBoxDataSourcePath = comboBoxDataSourcePath
         };
      }

      /// <summary>
      /// Returns null when the member, its Member or typesManager is missing, when the data type
      /// handle's Guid is empty, or when the resolved type is not an enum. Otherwise it returns the
      /// enum held by the EnumDataType.
      /// </summary>
      private static IEnumType TryResolveEnumType(BindingMember member, IDataTypeManager typesManager)
      {
         if (member?.Member == null || typesManager == null)
         {
            return null;
         }

         var dataTypeHandle = member.Member.GetDataType(typesManager);
         if (dataTypeHandle.Guid == Guid.Empty)
         {
            return null;
         }

         var dataType = typesManager.GetDataType(dataTypeHandle.Guid);
         return !dataType.IsEnum() ? null : ((EnumDataType)dataType).Enum;
      }

      /// <summary>
      /// Each value's Name is its description unless that is blank. Value is the unwrapped
      /// constant, falling back to the value's name. For example, name "Active" with no description
      /// and JSON constant 1 gives Name "Active" and Value 1L.
      /// </summary>
      private static BusinessFramework.Contracts.GuiSettings.Wizards.Editors.CustomWizardPageEditorOption[] BuildEnumOptions(IEnumType enumType)
      {
         if (enumType?.Values == null || enumType.Values.Count == 0)
         {
            return Array.Empty<BusinessFramework.Contracts.GuiSettings.Wizards.Editors.CustomWizardPageEditorOption>();
         }

         return enumType.Values.Select(member =>
         {
            var name = string.IsNullOrWhiteSpace(member.Description) ? member.Name : member.Description;
            object value = null;
            if (member.Value is ConstantInputValue constantInput)
            {
					value = UnwrapJsonElement(constantInput.Value);
            }

            // A non-constant value, or one that unwraps to null, uses the value's name instead.
            if (value == null)
            {
               value = member.Name;
            }

            return new BusinessFramework.Contracts.GuiSettings.Wizards.Editors.CustomWizardPageEditorOption
            {
               Name = name ?? member.Name,
               Value = value,
					Color = ToHexColor(member.Color)
				};
			}).ToArray();
      }

		/// <summary>
		/// Values that are not JsonElement are returned unchanged; JSON null or undefined becomes
		/// null.
		/// </summary>
		private static object UnwrapJsonElement(object value)
		{
			if (!(value is System.Text.Json.JsonElement element))
			{
				return value;
			}

			switch (element.ValueKind)
			{
				case System.Text.Json.JsonValueKind.Null:
				case System.Text.Json.JsonValueKind.Undefined:
					return null;
				case System.Text.Json.JsonValueKind.True:
					return true;
				case System.Text.Json.JsonValueKind.False:
					return false;
				case System.Text.Json.JsonValueKind.Number:
					// Int64 is tried first, so 3 becomes long 3 and 2.5 becomes decimal 2.5. A
					// number beyond the decimal range falls through to its text.
					if (element.TryGetInt64(out long longValue))
					{
						return longValue;
					}
					if (element.TryGetDecimal(out decimal decimalValue))
					{
						return decimalValue;
					}
					break;
				case System.Text.Json.JsonValueKind.String:
					return element.GetString();
			}

			// Objects, arrays and unconvertible numbers end up as the element's string form.
			return element.ToString();
		}

      /// <summary>
      /// Only an array of exactly three bytes is formatted; any other length or null gives null.
      /// For example, [255, 0, 128] becomes "#FF0080", in uppercase hex with invariant culture.
      /// </summary>
      private static string ToHexColor(byte[] color)
      {
         if (color == null || color.Length != 3)
         {
            return null;
         }

         return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", color[0], color[1], color[2]);
      }

      private WizardPageEditorExport(string name, bool readOnly, bool isEndLine)
		{
			Name = name;
			IsReadOnly = readOnly;
			IsEndLine = isEndLine;
		}

		public string Name { get; private set; }

		public bool IsReadOnly { get; private set; }

		public bool IsEndLine { get; private set; }

		/// <summary>
		/// Путь к OData data source для combobox-редакторов (например
		/// <c>Client?$select=Id,Name</c>).
		/// Заполняется в Convert() только для ComboBox / DynamicComboBox.
		/// </summary>
		public string ComboBoxDataSourcePath { get; private set; }

      public BindingMember[] Members { get; private set; }

      public WizardPageEditorType Type { get; private set; }

      public object ResourceKey { get; private set; }

      /// <summary>
      /// Unlike the other properties, this has a public setter, so callers can replace the list
      /// after Convert.
      /// </summary>
      public WizardPageEditorPropertyExport[] Properties { get; set; }

      /// <summary>
      /// Set only on the enum path; other editors leave it null.
      /// </summary>
      public BusinessFramework.Contracts.GuiSettings.Wizards.Editors.CustomWizardPageEditorOption[] EnumOptions { get; private set; }
   }
}
