namespace BusinessFramework.Client.Contracts.Controls
{
    /// <summary>
    /// Basic logic for all control holders
    /// </summary>
    public interface IPropertyControlHolder
    {
        /// <summary>
        /// An integer key and a name both identify the bound member; implementations must keep them
        /// in step.
        /// </summary>
        int BindingMemberKey { get; }
        string BindingMemberName { get; }
        bool HasLabel { get; }
        string LabelText { get; set; }
        bool RequiredStyle { get; set; }
        bool Visible { get; set; }
        bool ReadOnly { get; set; }
        /// <summary>
        /// When false, setting RequiredStyle may have no visible effect.
        /// </summary>
        bool IsRequiredStyleSupported { get; }

        bool IsValid { get; }
        /// <summary>
        /// Settable so validation results from outside can be shown; ClearError resets it.
        /// </summary>
        string Error { get; set; }

        /// <summary>
        /// Текст ошибки с добавлением текста подписи (кроме тех случаев, когда нет подписи или это флажок, для него текст подписи не учитывается)
        /// </summary>
        string ErrorWithLabelText { get; }

        void ClearError();
    }
}
