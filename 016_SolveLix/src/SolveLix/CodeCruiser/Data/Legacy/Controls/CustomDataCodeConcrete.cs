using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    /// <summary>
    /// Implementation of control logics
    /// </summary>
    /// <typeparam name="T">Control type</typeparam>
    public abstract class CustomDataCodeConcrete<T>: ICustomDataCode where T: ICustomData
    {
        #region Constructors

        /// <summary>
        /// The control is stored as given and cannot be replaced afterwards.
        /// </summary>
        protected CustomDataCodeConcrete(T control)
        {
            Control = control;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Control instance
        /// </summary>
        public T Control { get; private set; }

        #endregion

        #region Virtuals


        /// <summary>
        /// Returns using strings for the code
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<string> GetUsingStrings()
        {
            // The default supplies an empty sequence rather than null.
            yield break;
        }

        /// <summary>
        /// Returns the designer decalration string
        /// </summary>
        /// <returns></returns>
        public virtual string GetDesignerDeclarationString()
        {
            // The default is null, as it is for every string hook below.
            return null;
        }

        /// <summary>
        /// Returns code initialization strings
        /// </summary>
        /// <param name="withDataSourceSetting">Added Code for the data source setting</param>
        /// <returns></returns>
        public virtual string GetCodeInitializationStrings(bool withDataSourceSetting)
        {
            return null;
        }

        /// <summary>
        /// Returns the designer initialization string
        /// </summary>
        /// <returns></returns>
        public virtual string GetDesignerInitializationStrings()
        {
            return null;
        }

        /// <summary>
        /// Returns wizard page code string
        /// </summary>
        /// <returns></returns>
        public virtual string GetWizardPageCode()
        {
            return null;
        }

        public virtual string GetWizardPresenterOnWizardSetCode(IWizardPage page)
        {
            return null;
        }


        public virtual string GetWizardPresenterOnBeforeWizardShowCode(IWizardPage page)
        {
            return null;
        }

        public virtual string GetWizardPresenterOnBeforeWizardShownCode(IWizardPage page)
        {
            return null;
        }

        public virtual string GetWizardPresenterOnCommitWizardSCode(IWizardPage page)
        {
            return null;
        }

        public virtual string GetCodePageConstructorStrings()
        {
            return null;
        }

        public virtual string GetWizardPresenterCode(IWizard wizard, IWizardPage page, BindingMember bindingMember)
        {
            return null;
        }

        public virtual string GetWizardPresenterOnObjectChangedCode(IWizardPage page)
        {
            return null;
        }

        public virtual string GetWizardPresenterOnObjectPropertyChangedCode(IWizard wizard, IWizardPage page)
        {
            return null;
        }

        public virtual string GetWizardCode(IWizardPage page)
        {
            return null;
        }
        #endregion
    }
}
