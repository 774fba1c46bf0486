using System;

namespace BusinessFramework.Client.Contracts.Wizards;

/// <summary>
/// Результат работы мастера.
/// </summary>
[Flags]
public enum WizardResultType
{
    /// <summary>
    /// Мастер не закончил работу.
    /// </summary>
    None = 0,

    /// <summary>
    /// Редактирование успешно завершено
    /// </summary>
    EditSuccess = 0x1,

    /// <summary>
    /// Редактирование отменено
    /// </summary>
    EditCancel = 0x2,

    /// <summary>
    /// Сохранено в базу
    /// </summary>
    SavedToServer = EditSuccess | 0x4,
}
