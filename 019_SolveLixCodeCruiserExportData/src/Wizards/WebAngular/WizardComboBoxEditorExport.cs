/*
 * Exposes a combo box editor's settings from a ComboBoxProperties object and its binding member in
 * a form the web wizard export can read. Every accessor tolerates missing properties, returning
 * false, 0, null or an empty list. Three of them also turn any exception from the underlying
 * properties into null. WizardServiceExport reads these values to build OData query paths and
 * source filters.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;

namespace SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular
{
    public class WizardComboBoxEditorExport : WizardEditorExport
    {
        readonly ComboBoxProperties _properties;
        readonly BindingMember _bindingMember;

        #region Properties


        public bool IsSearchControl
        {
            get
            {
                return _properties?.IsSearchControl ?? false;
            }
        }

        public int TimerCount
        {
            get { return _properties?.TimerCount ?? 0; }
        }

        public int CharCount
        {
            get { return _properties?.CharCount ?? 0; }
        }

        public string SourceFilter
        {
            get { return _properties?.SourceFilter; }
        }

        public bool HasSourceFilter
        {
            get { return _properties?.HasSourceFilter == true; }
        }

        /// <summary>
        /// Needs both the properties and the binding member; if either is missing it returns null
        /// instead of calling the properties' filter builder, which receives the binding member and
        /// the web client name handler.
        /// </summary>
        public string GetSourceFilter()
        {
            if(_properties == null || _bindingMember == null)
            {
                return null;
            }
            return _properties.GetSourceFilter(_bindingMember,WebClientNameHandler.Instance);
        }

        /// <summary>
        /// Any exception thrown while reading Source is caught and reported as null, so callers see
        /// a failing source the same as no source; ValueMemberName and DisplayMemberName follow the
        /// same rule.
        /// </summary>
        public IDataSource DataQuery
        {
            get
            {
                try
                {
                    return _properties?.Source;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// With no properties an empty array is returned, so callers get a countable collection
        /// instead of null.
        /// </summary>
        public IReadOnlyCollection<SortingEntityField> SortingFields { get
            {
                return (IReadOnlyCollection<SortingEntityField>)_properties?.SortingFields ?? System.Array.Empty<SortingEntityField>();
            }
        }

        public string ValueMemberName
        {
            get
            {
                try
                {
                    return _properties?.ValueMember?.CodeName;
                }
                catch(Exception)
                {
                    return null;
                }
            }
        }

        public string DisplayMemberName
        {
            get
            {
                try
                {
                    return _properties?.DisplayMember?.CodeName;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public bool UseFullEntity
        {
            get { return _properties?.UseFullEntity == true; }
        }
        #endregion

        #region Constructors

        public WizardComboBoxEditorExport(BindingMember bindingMember, ComboBoxProperties properties)
        {
            _bindingMember = bindingMember;
            _properties = properties;
        }
        #endregion
    }
}
