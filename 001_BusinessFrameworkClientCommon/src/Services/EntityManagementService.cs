/*
 * Drives view, edit, create, copy-as-new, delete and status-change operations on data objects by
 * combining collection managers, wizard initializations, wizard dialogs, edit locks and message
 * boxes. Each public operation gets the collection manager for the entity type, builds the entity
 * and optional wizard parameters, and opens the named wizard in the matching mode. Edits of
 * existing objects run the dialog inside an object edit lock, while new objects do not take a
 * lock. After the dialog closes, FinishEdit and FinishNew map the dialog result and the commit
 * flag to a result type, saving through the manager only when both allow it.
 */
using System;
using BusinessFramework.Client.Common.Properties;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Client.Contracts.Wizards;
using BusinessFramework.Contracts;

namespace BusinessFramework.Client.Common.Services
{
    public sealed class EntityManagementService : IEntityManagementService
    {
        /// <summary>
        /// All five collaborators are stored as given and used by later calls; nothing here checks
        /// them for null.
        /// </summary>
        public EntityManagementService(ICollectionManagersService collectionManagersService, IWizardInitializationService wizardInitializationService, IOperationLockService operationLockService, IMessageBoxService messageBoxService, IWizardDialogService wizardDialogService)
        {
            CollectionManagersService = collectionManagersService;
            WizardInitializationService = wizardInitializationService;
            OperationLockService = operationLockService;
            MessageBoxService = messageBoxService;
            WizardDialogService = wizardDialogService;
        }

        /// <summary>
        /// Read-only after construction, so each instance works with the same services for its
        /// whole lifetime.
        /// </summary>
        private ICollectionManagersService CollectionManagersService { get; }
        private IWizardInitializationService WizardInitializationService { get; }
        private IOperationLockService OperationLockService { get; }
        private IMessageBoxService MessageBoxService { get; }
        private IWizardDialogService WizardDialogService { get; }

        /// <summary>
        /// Opens the wizard read-only, with the loaded entity passed as both the current and the
        /// original object; no clone, lock or save is involved.
        /// </summary>
        public void View<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, TKey key) where TEntity : AbstractDataObject<TKey, TEntity>
        {
            TEntity entity = CollectionManagersService.Get<TEntity, TKey>().GetObjectByKey(key);

            WizardDialogService.Show(wizardName, WizardDialogMode.View, entity, entity);
        }

        /// <summary>
        /// Unlike the entity-taking Edit overloads, parameters here are built with the loaded
        /// entity, so PostParametersHandling runs before the view dialog opens.
        /// </summary>
        public void View<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TKey key, Action<TParameters> setParameters = null) where TEntity : AbstractDataObject<TKey, TEntity> where TParameters : new()
        {
            TEntity entity = CollectionManagersService.Get<TEntity, TKey>().GetObjectByKey(key);

            IWizardInitialization<TEntity, TParameters> initialization = WizardInitializationService.GetInitialization<TEntity, TParameters>(wizardName);

            TParameters parameters = GetParameters(initialization, setParameters, entity);

            WizardDialogService.Show(wizardName, WizardDialogMode.View, entity, entity, parameters);
        }

        /// <summary>
        /// Returns EditCancel, EditSuccess or SavedToServer as decided by FinishEdit;
        /// saveAfterClose set to false leaves persisting to the caller.
        /// </summary>
        public WizardEditResult<TEntity> Edit<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, TKey key, bool saveAfterClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable
        {
            IObjectCollectionManager<TEntity, TKey> manager = CollectionManagersService.Get<TEntity, TKey>();
            TEntity entity = manager.GetObjectByKey(key);
            // The clone is taken before the dialog opens, so it keeps the pre-edit state whatever
            // the dialog does to entity, and is returned as the original in the result.
            TEntity originalEntity = entity.Clone();
            // The dialog runs through DoWithObjectEditLock keyed by the key and entity type; the
            // second delegate returns false, which FinishEdit treats as a cancel.
            bool result = OperationLockService.DoWithObjectEditLock(key, typeof(TEntity), () => WizardDialogService.Show(wizardName, WizardDialogMode.Edit, entity, originalEntity), CancelledEditResult);
            return FinishEdit(saveAfterClose, result, originalEntity, entity, manager);
        }

        /// <summary>
        /// Returning false maps to WizardResultType.EditCancel in FinishEdit.
        /// </summary>
        private static bool CancelledEditResult() => false;

        /// <summary>
        /// Parameters are built with default(TEntity), which is null for these class entities, so
        /// GetParameters skips PostParametersHandling; the overload below runs it once the entity
        /// has been loaded by key.
        /// </summary>
        public WizardEditResult<TEntity, TParameters> Edit<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TKey key, Action<TParameters> setParameters = null, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable
            where TParameters : new()
        {
            IWizardInitialization<TEntity, TParameters> initialization = WizardInitializationService.GetInitialization<TEntity, TParameters>(wizardName);

            TParameters parameters = GetParameters(initialization, setParameters, default(TEntity));

            return Edit(wizardName, key, parameters, commitOnClose);
        }

        public WizardEditResult<TEntity, TParameters> Edit<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TKey key, TParameters parameters, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable
            where TParameters : new()
        {
            IObjectCollectionManager<TEntity, TKey> manager = CollectionManagersService.Get<TEntity, TKey>();
            TEntity entity = manager.GetObjectByKey(key);
            TEntity originalEntity = entity.Clone();
            IWizardInitialization<TEntity, TParameters> initialization = WizardInitializationService.GetInitialization<TEntity, TParameters>(wizardName);
            // PostParametersHandling is called here before the lock and dialog, so it runs exactly
            // once on this path even when reached through the setParameters overload.
            initialization.PostParametersHandling(parameters, entity);
            bool result = OperationLockService.DoWithObjectEditLock(key, typeof(TEntity), () => WizardDialogService.Show(wizardName, WizardDialogMode.Edit, entity, originalEntity, parameters), CancelledEditResult);
            return FinishEdit(commitOnClose, result, originalEntity, entity, parameters, manager);
        }

        /// <summary>
        /// Same flow as the key-based Edit, but for an entity the caller already holds; the lock
        /// key comes from entity.GetKey() rather than a lookup.
        /// </summary>
        public WizardEditResult<TEntity> Edit<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, TEntity entity, bool saveAfterClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable
        {
            IObjectCollectionManager<TEntity, TKey> manager = CollectionManagersService.Get<TEntity, TKey>();
            TEntity originalEntity = entity.Clone();
            bool result = OperationLockService.DoWithObjectEditLock(entity.GetKey(), typeof(TEntity), () => WizardDialogService.Show(wizardName, WizardDialogMode.Edit, entity, originalEntity), CancelledEditResult);
            return FinishEdit(saveAfterClose, result, originalEntity, entity, manager);
        }

        /// <summary>
        /// GetParameters receives the real entity here, so PostParametersHandling runs inside it;
        /// the overload called next does not run it again.
        /// </summary>
        public WizardEditResult<TEntity, TParameters> Edit<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TEntity entity, Action<TParameters> setParameters = null, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable
            where TParameters : new()
        {
            TParameters parameters = GetParameters(WizardInitializationService.GetInitialization<TEntity, TParameters>(wizardName), setParameters, entity);
            return Edit(wizardName, entity, parameters, commitOnClose);
        }

        /// <summary>
        /// Callers passing ready parameters get no PostParametersHandling at all, so any
        /// post-processing those parameters need must already be done.
        /// </summary>
        public WizardEditResult<TEntity, TParameters> Edit<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TEntity entity, TParameters parameters, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, ICloneable
            where TParameters : new()
        {
            IObjectCollectionManager<TEntity, TKey> manager = CollectionManagersService.Get<TEntity, TKey>();
            TEntity originalEntity = entity.Clone();
            bool result = OperationLockService.DoWithObjectEditLock(entity.GetKey(), typeof(TEntity), () => WizardDialogService.Show(wizardName, WizardDialogMode.Edit, entity, originalEntity, parameters), CancelledEditResult);
            return FinishEdit(commitOnClose, result, originalEntity, entity, parameters, manager);
        }

        /// <summary>
        /// Builds a fresh entity, applies the wizard's defaults and then the caller's, and opens
        /// the New dialog without an edit lock.
        /// </summary>
        public WizardNewResult<TEntity> New<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, Action<TEntity> setDefaults = null, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, new()
        {
            IObjectCollectionManager<TEntity, TKey> manager = CollectionManagersService.Get<TEntity, TKey>();
            TEntity entity = CreateNewEntity(manager);
            IWizardInitialization<TEntity> initialization = WizardInitializationService.GetInitialization<TEntity>(wizardName);
            SetDefaults(initialization, entity, setDefaults);
            return InternalNew(wizardName, entity, commitOnClose, manager);
        }

        public WizardNewResult<TEntity, TParameters> New<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, Action<TParameters> setParameters = null, Action<TParameters, TEntity> setDefaults = null, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, new()
            where TParameters : new()
        {
            IObjectCollectionManager<TEntity, TKey> manager = CollectionManagersService.Get<TEntity, TKey>();
            TEntity entity = CreateNewEntity(manager);
            IWizardInitialization<TEntity, TParameters> initialization = WizardInitializationService.GetInitialization<TEntity, TParameters>(wizardName);
            // default(TEntity) keeps GetParameters from post-processing parameters against the
            // still-empty entity; SetDefaults fills the entity first and PostParametersHandling
            // follows on the line after it.
            TParameters parameters = GetParameters(initialization, setParameters, default(TEntity));
            // Initialization defaults are applied before the caller's setDefaults, so a value set
            // by both ends up with the caller's value.
            SetDefaults(initialization, parameters, entity, setDefaults);
            initialization.PostParametersHandling(parameters, entity);
            return InternalNew(wizardName, entity, parameters, commitOnClose, manager);
        }

        /// <summary>
        /// Copy-as-new: the given entity is shown in New mode as is, with no defaults applied, and
        /// the manager is fetched inside InternalNew.
        /// </summary>
        public WizardNewResult<TEntity> LikeNew<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, TEntity entity, bool commitOnClose = true) where TEntity : AbstractDataObject<TKey, TEntity>, new() => InternalNew(wizardName, entity, commitOnClose);

        public WizardNewResult<TEntity, TParameters> LikeNew<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TEntity entity, Action<TParameters> setParameters = null, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, new()
            where TParameters : new()
        {
            // Because the source entity is passed in, parameters are post-processed against it
            // before the New dialog opens.
            TParameters parameters = GetParameters(WizardInitializationService.GetInitialization<TEntity, TParameters>(wizardName), setParameters, entity);
            return LikeNew(wizardName, entity, parameters, commitOnClose);
        }

        /// <summary>
        /// Parameters are used exactly as given; no defaults or PostParametersHandling are applied
        /// on this path.
        /// </summary>
        public WizardNewResult<TEntity, TParameters> LikeNew<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TEntity entity, TParameters parameters, bool commitOnClose = true)
            where TEntity : AbstractDataObject<TKey, TEntity>, new()
            where TParameters : new() => InternalNew(wizardName, entity, parameters, commitOnClose);

        /// <summary>
        /// Asks for confirmation once for the whole batch, then deletes each allowed key and
        /// returns true if at least one deletion reported success.
        /// </summary>
        public bool Delete<TEntity, TKey>(params TKey[] keys) where TEntity : IHasKey<TKey>
        {
            // Null or empty keys return false without showing the confirmation; declining the
            // confirmation also returns false with nothing deleted.
            if (keys == null || keys.Length == 0 || !MessageBoxService.ShowDeleteConfirmation())
                return false;

            bool result = false;
            // Blocked keys are skipped after an error message and the loop goes on; e.g. keys 1,
            // 2, 3 where 2 is blocked, 1 returns false and 3 returns true give a result of true.
            foreach (TKey key in keys)
            {
                IObjectCollectionManager<TEntity, TKey> manager = CollectionManagersService.Get<TEntity, TKey>();
                if (CheckIsCanBeDeleted(manager, key))
                    result |= manager.DeleteObjectByKey(key);
            }

            return result;
        }

        /// <summary>
        /// Applies a status change and saves right away, with no dialog, confirmation or edit lock.
        /// </summary>
        public bool ChangeStatus<TEntity, TKey>(TKey key, Action<TEntity> applyStatus) where TEntity : AbstractDataObject<TKey, TEntity>
        {
            if (applyStatus == null)
                return false;

            IObjectCollectionManager<TEntity, TKey> manager = CollectionManagersService.Get<TEntity, TKey>();
            TEntity entity = manager.GetObjectByKey(key);

            // An unknown key gives false without calling applyStatus.
            if (entity == null)
                return false;

            applyStatus(entity);
            manager.SaveObject(entity);
            // True means applyStatus ran and SaveObject was called; the value SaveObject returns
            // is not checked.
            return true;
        }


        /// <summary>
        /// manager defaults to null so LikeNew can call without one; it is then fetched from
        /// CollectionManagersService.
        /// </summary>
        private WizardNewResult<TEntity> InternalNew<TEntity, TKey>(WizardNameWithKey<TEntity, TKey> wizardName, TEntity entity, bool commitOnClose = true, IObjectCollectionManager<TEntity, TKey> manager = null) where TEntity : AbstractDataObject<TKey, TEntity>, new()
        {
            if (manager == null)
                manager = CollectionManagersService.Get<TEntity, TKey>();

            TEntity originalEntity = entity.Clone();

            // New-mode dialogs are shown without DoWithObjectEditLock, unlike every edit path.
            bool result = WizardDialogService.Show(wizardName, WizardDialogMode.New, entity, originalEntity);
            return FinishNew(commitOnClose, result, entity, manager);
        }

        private WizardNewResult<TEntity, TParameters> InternalNew<TEntity, TKey, TParameters>(WizardNameWithKey<TEntity, TKey, TParameters> wizardName, TEntity entity, TParameters parameters, bool commitOnClose = true, IObjectCollectionManager<TEntity, TKey> manager = null)
            where TEntity : AbstractDataObject<TKey, TEntity>, new()
        {
            if (manager == null)
                manager = CollectionManagersService.Get<TEntity, TKey>();

            TEntity originalEntity = entity.Clone();
            bool result = WizardDialogService.Show(wizardName, WizardDialogMode.New, entity, originalEntity, parameters);
            return FinishNew(commitOnClose, result, entity, parameters, manager);
        }

        /// <summary>
        /// Runs initialization defaults first, then the optional caller callback, which can
        /// overwrite them.
        /// </summary>
        private static void SetDefaults<TEntity, TParameters>(IWizardInitialization<TEntity, TParameters> initialization, TParameters parameters, TEntity entity, Action<TParameters, TEntity> setDefaults = null)
        {
            initialization.SetDefaults(parameters, entity);

            if (setDefaults != null)
                setDefaults(parameters, entity);
        }
        private static void SetDefaults<TEntity>(IWizardInitialization<TEntity> initialization, TEntity entity, Action<TEntity> setDefaults = null)
        {
            initialization.SetDefaults(entity);

            if (setDefaults != null)
                setDefaults(entity);
        }

        /// <summary>
        /// Steps run in a fixed order: initialization supplies the parameters, the caller adjusts
        /// them, then PostParametersHandling runs only when an entity was given.
        /// </summary>
        private static TParameters GetParameters<TEntity, TParameters>(IWizardInitialization<TEntity, TParameters> initialization, Action<TParameters> setParameters, TEntity entity)
        {
            TParameters parameters = initialization.GetParameters();

            if (setParameters != null)
                setParameters(parameters);

            if (entity != null)
                initialization.PostParametersHandling(parameters, entity);

            return parameters;
        }

        /// <summary>
        /// On refusal the manager's reason is shown after the resource text in an error box and
        /// false is returned.
        /// </summary>
        private bool CheckIsCanBeDeleted<TItem, TKey>(IObjectCollectionManager<TItem, TKey> manager, TKey key) where TItem : IHasKey<TKey>
        {
            if (manager.CanBeDeletedByKey(key, out string reason))
                return true;

            MessageBoxService.ShowError(Resources.ObjectCannotBeDeleted + reason, null, null, true);
            return false;
        }

        /// <summary>
        /// A false dialog result returns EditCancel with the edited entity; saveAfterClose false
        /// returns EditSuccess without saving; otherwise the entity is saved.
        /// </summary>
        private static WizardEditResult<TEntity> FinishEdit<TEntity, TKey>(bool saveAfterClose, bool result, TEntity originalEntity, TEntity entity, IObjectCollectionManager<TEntity, TKey> manager) where TEntity : IHasKey<TKey>
        {
            if (!result)
                return new WizardEditResult<TEntity>(WizardResultType.EditCancel, originalEntity, entity);

            if (!saveAfterClose)
                return new WizardEditResult<TEntity>(WizardResultType.EditSuccess, originalEntity, entity);

            // The object returned by SaveObject replaces the edited one in the result, so callers
            // get whatever the manager hands back.
            entity = manager.SaveObject(entity);

            if (entity != null)
                return new WizardEditResult<TEntity>(WizardResultType.SavedToServer, originalEntity, entity);

            // A null from SaveObject is reported as EditCancel with a default entity, while the
            // original clone is still returned.
            return new WizardEditResult<TEntity>(WizardResultType.EditCancel, originalEntity, default(TEntity));
        }

        /// <summary>
        /// Same decision order as the other FinishEdit, with the parameters carried unchanged into
        /// every result.
        /// </summary>
        private static WizardEditResult<TEntity, TParameters> FinishEdit<TEntity, TKey, TParameters>(bool saveAfterClose, bool result, TEntity originalEntity, TEntity entity, TParameters parameters, IObjectCollectionManager<TEntity, TKey> manager) where TEntity : IHasKey<TKey>
        {
            if (!result)
                return new WizardEditResult<TEntity, TParameters>(WizardResultType.EditCancel, originalEntity, entity, parameters);

            if (!saveAfterClose)
                return new WizardEditResult<TEntity, TParameters>(WizardResultType.EditSuccess, originalEntity, entity, parameters);

            entity = manager.SaveObject(entity);

            if (entity != null)
                return new WizardEditResult<TEntity, TParameters>(WizardResultType.SavedToServer, originalEntity, entity, parameters);

            return new WizardEditResult<TEntity, TParameters>(WizardResultType.EditCancel, originalEntity, default(TEntity), parameters);
        }

        /// <summary>
        /// The manager argument is not used; the entity comes from the parameterless constructor.
        /// </summary>
        private static TEntity CreateNewEntity<TEntity, TKey>(IObjectCollectionManager<TEntity, TKey> manager) where TEntity : AbstractDataObject<TKey, TEntity>, new() => new TEntity();

        /// <summary>
        /// Maps the dialog outcome like FinishEdit but has no original object: cancel gives
        /// EditCancel, no commit gives EditSuccess, a non-null save gives SavedToServer.
        /// </summary>
        private static WizardNewResult<TEntity> FinishNew<TEntity, TKey>(bool saveAfterClose, bool result, TEntity entity, IObjectCollectionManager<TEntity, TKey> manager) where TEntity : IHasKey<TKey>
        {
            if (!result)
                return new WizardNewResult<TEntity>(WizardResultType.EditCancel, entity);

            if (!saveAfterClose)
                return new WizardNewResult<TEntity>(WizardResultType.EditSuccess, entity);

            entity = manager.SaveObject(entity);

            if (entity != null)
                return new WizardNewResult<TEntity>(WizardResultType.SavedToServer, entity);

            // A null save result is reported as EditCancel with a default entity, so callers
            // cannot tell a failed save from a cancelled dialog by the result type alone.
            return new WizardNewResult<TEntity>(WizardResultType.EditCancel, default(TEntity));
        }
        /// <summary>
        /// Parameters-carrying twin of FinishNew; the parameters are returned unchanged in every
        /// branch.
        /// </summary>
        private static WizardNewResult<TEntity, TParameters> FinishNew<TEntity, TKey, TParameters>(bool saveAfterClose, bool result, TEntity entity, TParameters parameters, IObjectCollectionManager<TEntity, TKey> manager) where TEntity : IHasKey<TKey>
        {
            if (!result)
                return new WizardNewResult<TEntity, TParameters>(WizardResultType.EditCancel, entity, parameters);

            if (!saveAfterClose)
                return new WizardNewResult<TEntity, TParameters>(WizardResultType.EditSuccess, entity, parameters);

            entity = manager.SaveObject(entity);

            if (entity != null)
                return new WizardNewResult<TEntity, TParameters>(WizardResultType.SavedToServer, entity, parameters);

            // As in the other finishers, a null from SaveObject gives EditCancel and a default
            // entity.
            return new WizardNewResult<TEntity, TParameters>(WizardResultType.EditCancel, default(TEntity), parameters);
        }
    }
}
