using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.Wizards;
using BusinessFramework.Contracts;
using VelveLia.Extensions.DependencyInjection;
using System;

namespace BusinessFramework.Client.Contracts.Services
{
    /// <summary>
    /// Сервис управления отображением сущностей:
    /// - создание новых сущностей;
    /// - просмотр сущностей;
    /// - редактирование сущности;
    /// - удаление сущностей;
    /// - изменение статуса сущности.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IEntityManagementService
    {
        /// <summary>
        /// Открывает сущность на просмотр в новом окне.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="key"></param>
        void View<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, TKey key)
            where TEntity : AbstractDataObject<TKey, TEntity>; 
        
        /// <summary>
        /// Открывает сущность на просмотр в новом окне с кастомными параметрами окна.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <typeparam name="TParameters">Тип параметров окна.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="key"></param>
        /// <param name="setParameters">Устанавливает параметры окна.</param>
        void View<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TKey key, Action<TParameters> setParameters = null)
            where TEntity : AbstractDataObject<TKey, TEntity>
            where TParameters : new();

        /// <summary>
        /// Редактирует сущность в новом окне.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="key"></param>
        /// <param name="saveAfterClose">Сохранить сущность после закрытия окна.</param>
        /// <returns>Результат со склонированной и отредактированной сущностью.</returns>
        WizardEditResult<TEntity> Edit<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, TKey key, bool saveAfterClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable;

        /// <summary>
        /// Редактирует сущность в новом окне.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <typeparam name="TParameters">Тип параметров окна.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="key"></param>
        /// <param name="setParameters">Устанавливает параметры окна.</param>
        /// <param name="commitOnClose">Необходимо ли завершить транзакцию</param>
        /// <returns>Результат со склонированной и отредактированной сущностью.</returns>
        WizardEditResult<TEntity, TParameters> Edit<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TKey key, Action<TParameters> setParameters = null, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable
            where TParameters : new();

        /// <summary>
        /// Редактирует сущность в новом окне.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <typeparam name="TParameters">Тип параметров окна.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="key"></param>
        /// <param name="parameters">Устанавливаемые параметры окна.</param>
        /// <param name="commitOnClose">Необходимо ли завершить транзакцию</param>
        /// <returns>Результат со склонированной и отредактированной сущностью.</returns>
        WizardEditResult<TEntity, TParameters> Edit<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TKey key, TParameters parameters, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable
            where TParameters : new();

        /// <summary>
        /// Редактирует сущность в новом окне.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="entity"></param>
        /// <param name="saveAfterClose">Сохранить сущность после закрытия окна.</param>
        /// <returns>Результат со склонированной и отредактированной сущностью.</returns>
        WizardEditResult<TEntity> Edit<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, TEntity entity, bool saveAfterClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable;

        /// <summary>
        /// Редактирует сущность в новом окне.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <typeparam name="TParameters">Тип параметров окна.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="entity"></param>
        /// <param name="setParameters">Устанавливает параметры окна.</param>
        /// <param name="commitOnClose">Необходимо ли завершить транзакцию</param>
        /// <returns>Результат со склонированной и отредактированной сущностью.</returns>
        WizardEditResult<TEntity, TParameters> Edit<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TEntity entity, Action<TParameters> setParameters = null, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable
            where TParameters : new();

        /// <summary>
        /// Редактирует сущность в новом окне.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <typeparam name="TParameters">Тип параметров окна.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="entity"></param>
        /// <param name="parameters">Устанавливаемые параметры окна.</param>
        /// <param name="commitOnClose">Необходимо ли завершить транзакцию</param>
        /// <returns>Результат со склонированной и отредактированной сущностью.</returns>
        WizardEditResult<TEntity, TParameters> Edit<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TEntity entity, TParameters parameters, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable
            where TParameters : new();

        /// <summary>
        /// Создает новую сущность с кастомными параметрами окна и применяет дефолты.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="setDefaults">Устанавливает дефолты для сущности.</param>
        /// <param name="commitOnClose">Необходимо ли завершить транзакцию</param>
        /// <returns>Результат с новой сущностью.</returns>
        WizardNewResult<TEntity> New<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, Action<TEntity> setDefaults = null, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, new();

        /// <summary>
        /// Создает новую сущность с кастомными параметрами окна и применяет дефолты.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <typeparam name="TParameters">Тип параметров окна.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="setParameters">Устанавливает параметры окна.</param>
        /// <param name="setDefaults">Устанавливает дефолты для сущности.</param>
        /// <param name="commitOnClose">Необходимо ли завершить транзакцию</param>
        /// <returns>Результат с новой сущностью.</returns>
        WizardNewResult<TEntity, TParameters> New<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, Action<TParameters> setParameters = null, Action<TParameters, TEntity> setDefaults = null, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, new()
            where TParameters : new();

        /// <summary>
        /// Создает новую сущность на основе переданной.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="entity">Сущность, по чьему подобию создается новая.</param>
        /// <param name="commitOnClose">Необходимо ли завершить транзакцию</param>
        /// <returns>Результат с новой сущностью.</returns>
        WizardNewResult<TEntity> LikeNew<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, TEntity entity, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, new();

        /// <summary>
        /// Создает новую сущность на основе переданной с кастомными параметрами окна.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <typeparam name="TParameters">Тип параметров окна.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="entity">Сущность, по чьему подобию создается новая.</param>
        /// <param name="setParameters">Устанавливает параметры окна.</param>
        /// <param name="commitOnClose">Необходимо ли завершить транзакцию</param>
        /// <returns>Результат с новой сущностью.</returns>
        WizardNewResult<TEntity, TParameters> LikeNew<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TEntity entity, Action<TParameters> setParameters = null, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, new()
            where TParameters : new();

        /// <summary>
        /// Создает новую сущность на основе переданной с кастомными параметрами окна.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <typeparam name="TParameters">Тип параметров окна.</typeparam>
        /// <param name="wizardName">Имя мастера.</param>
        /// <param name="entity">Сущность, по чьему подобию создается новая.</param>
        /// <param name="parameters">Устанавливаемые параметры окна.</param>
        /// <param name="commitOnClose">Необходимо ли завершить транзакцию</param>
        /// <returns>Результат с новой сущностью.</returns>
        WizardNewResult<TEntity, TParameters> LikeNew<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TEntity entity, TParameters parameters, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, new()
            where TParameters : new();

        /// <summary>
        /// Удаляет сущности.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <param name="keys">Ключи удаляемых сущностей.</param>
        /// <returns>True, если удаление выполнено, иначе false.</returns>
        bool Delete<TEntity, TKey>(params TKey[] keys)
            where TEntity : IHasKey<TKey>;

        /// <summary>
        /// Изменяет статус сущности.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <typeparam name="TKey">Тип ключа сущности.</typeparam>
        /// <param name="key">Ключ сущности.</param>
        /// <param name="applyStatus">Действия, выполняемые над сущностью.</param>
        /// <returns>True, если статус изменен, иначе false.</returns>
        bool ChangeStatus<TEntity, TKey>(TKey key, Action<TEntity> applyStatus) where TEntity : AbstractDataObject<TKey, TEntity>;
    }
}
