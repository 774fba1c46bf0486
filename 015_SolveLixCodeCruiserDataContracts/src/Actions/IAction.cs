using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using JetBrains.Annotations;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Common.Collections;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    /// <summary>
    /// An action that can be invoked, with its inputs mapped to parameters of the action's
    /// implementation.
    /// </summary>
    public interface IAction : IActionItem, IParametersHolder
    {
        ActionType ActionType { get; }
        
        IAdvList<IInput> Inputs { get; }

        /// <summary>
        /// Hides the inherited Shortcut with a ShortcutKey-typed version.
        /// </summary>
        new ShortcutKey Shortcut { get; }

        /// <summary>
        /// Вызывает при переходе из состояния просмотра в состояния редактирования.
        /// Обновляет ConstantInput в соответствии с состоянием, чтобы не происходило повторного, нарушения целостности данных
        /// при редактирование экрана.
        /// </summary>
        void RefreshInputs([CanBeNull]ITrace trace = null);
    }
}
