/*
 * Walks a solution's module tree, runs the validation service on each node and records every
 * problem it reports in a validation view model, then reports error and warning counts read back
 * from that model. Control enters at Validate, which calls the Solution check, then the Module
 * check, which fans out over the module's collections on parallel tasks. Each Check overload runs
 * BasicValidation on its node and then descends into that node's children with narrower overloads.
 * The only state they share is the view model, which receives messages from all the concurrent
 * tasks. The counts are recomputed from the model on each read, so they reflect a walk only after
 * Validate has returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolveLix.Common.Logging;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Build
{
    public sealed class PreBuilderValidationLogic : IPreBuilderValidationLogicResult
    {
        #region - Constructors -

        /// <summary>
        /// The view model is kept as Logger and is the single sink for every message this class
        /// produces; the same object's Messages collection later feeds the counts.
        /// </summary>
        public PreBuilderValidationLogic(IValidationService validationService, ValidationViewModel viewModel,
            Solution solution)
        {
            ValidationService = validationService;
            Logger = viewModel;
            Solution = solution;
        }

        #endregion

        #region - Properties -

        private IValidationService ValidationService { get; }
        private Solution Solution { get; }
        private ValidationViewModel Logger { get; }

        #endregion

        #region - Functions -

        /// <summary>
        /// Any exception escaping the walk, including the AggregateException raised by
        /// Task.WaitAll, is reduced to one Solution-level error entry, so callers never see the
        /// exception itself. Messages logged before the failure stay in the view model.
        /// </summary>
        public void Validate(bool onlyExportingInstances)
        {
            try
            {
                Check(Solution, onlyExportingInstances);
            }
            catch (Exception)
            {
                Logger.Add(LogSeverity.Error, "Solution", null,
                    ValidationMessageResources.Solution_InconsistentState, null);
            }
        }

        private void Check(Solution solution, bool onlyExportingInstances)
        {
            // A null solution gets one explanatory error and no further checks, so the module walk
            // never runs on it.
            if (solution == null)
            {
                Logger.Add(LogSeverity.Error, "Solution", "Pre-Build Validation Check", "Solution is empty...", null);
                return;
            }

            BasicValidation(solution, _ => "Solution");
            Check(solution.Module, onlyExportingInstances);
        }

        private void Check(Module module, bool onlyExportingInstances)
        {
            BasicValidation(module, m => GetObjectName("Module", m));
            // Fifteen tasks run side by side, one per collection plus one for the global
            // permissions, and WaitAll blocks until all of them finish. Inside each task,
            // Parallel.ForEach spreads that collection's items over further threads. When
            // onlyExportingInstances is true, only screens and wizards marked ExcludeFromExport
            // are skipped; every other collection is always checked. Screens are gathered from all
            // screen groups here, separately from the checks on the groups themselves.
            Task.WaitAll(
                Task.Run(() => Parallel.ForEach(module.DataObjects, dataObject => Check(dataObject, "Entity"))),
                Task.Run(() => Parallel.ForEach(module.ExternalSourceDataObjects,
                    dataObject => Check(dataObject, "ExternalSourceEntity"))),
                Task.Run(() => Parallel.ForEach(module.DataQueries, Check)),
                Task.Run(() => Parallel.ForEach(module.ScreenGroups, Check)),
                Task.Run(() => Parallel.ForEach(module.ScreenGroups.SelectMany(g => g.Screens)
                    .Where(s => !onlyExportingInstances || !s.ExcludeFromExport), Check)),
                Task.Run(() => Parallel.ForEach(module.Wizards.Where(w => !onlyExportingInstances || !w.ExcludeFromExport), Check)),
                Task.Run(() => Parallel.ForEach(module.ClientActionServices, Check)),
                Task.Run(() => Parallel.ForEach(module.ServerActionServices, Check)),
                Task.Run(() => Parallel.ForEach(module.ClientContexts, Check)),
                Task.Run(() => Parallel.ForEach(module.ServerContexts, Check)),
                Task.Run(() => Parallel.ForEach(module.Enums, Check)),
                Task.Run(() => Parallel.ForEach(module.CustomTypes, Check)),
                Task.Run(() => Parallel.ForEach(module.FileStorages, Check)),
                Task.Run(() => Parallel.ForEach(module.Notifiers, Check)),
                Task.Run(() => Check(module.GlobalPermissions)));
        }

        /// <summary>
        /// The type label defaults to "Entity"; module checks pass "ExternalSourceEntity" for
        /// external-source objects so their log labels differ.
        /// </summary>
        private void Check<T>(T dataObject, string type = "Entity") where T : class, IDataObject
        {
            BasicValidation(dataObject, o => GetObjectName(type, o));
            foreach (var property in dataObject.Properties)
            {
                // Each property is offered to both property overloads; the overload whose cast
                // yields null returns at once. A property that is neither plain nor navigation is
                // therefore not validated.
                Check(dataObject, property as IPlainDataObjectProperty);
                Check(dataObject, property as INavigationDataObjectProperty);
            }
        }

        private void Check<T>(T dataObject, IPlainDataObjectProperty property) where T : class, IDataObject
        {
            if (property == null)
            {
                return;
            }

            // Labels are built as type, parent and field name, for example "Entity field -
            // [Customer.Email]".
            BasicValidation(property, p => GetObjectName("Entity field", dataObject, p));
        }

        private void Check<T>(T dataObject, INavigationDataObjectProperty property) where T : class, IDataObject
        {
            if (property == null)
            {
                return;
            }

            BasicValidation(property, p => GetObjectName("Entity field", dataObject, p));
        }

        private void Check(DataQuery dataQuery)
        {
            BasicValidation(dataQuery, q => GetObjectName("Query", q));

            foreach (var property in dataQuery.Properties)
            {
                // Same dispatch as for entity properties: path and computed query fields each go
                // to their own overload, and any other property kind is passed over.
                Check(dataQuery, property as PathDataQueryProperty);
                Check(dataQuery, property as ComputedDataQueryProperty);
            }
        }

        private void Check(DataQuery dataQuery, PathDataQueryProperty property)
        {
            if (property == null)
            {
                return;
            }

            BasicValidation(property, p => GetObjectName("Query field", dataQuery, p));
        }

        private void Check(DataQuery dataQuery, ComputedDataQueryProperty property)
        {
            if (property == null)
            {
                return;
            }

            BasicValidation(property, p => GetObjectName("Query field", dataQuery, p));
        }

        private void Check(ScreenGroup screenGroup)
        {
            BasicValidation(screenGroup, g => GetObjectName("Screen group", g));
        }
        
        private void Check(Screen screen)
        {
            BasicValidation(screen, s => GetObjectName("Screen", s));


            // Validate Screen's Components.
            foreach (var actionItem in screen.Children.Recursive().SelectMany(c => c.Actions))
            {
                Check(screen, actionItem);
            }
            foreach (var splitContainer in screen.Children.Recursive().OfType<SplitContainer>())
            {
                Check(screen, splitContainer);
            }
            // The block regions are materialised into an array because the same set is reused by
            // the four typed screen-block checks below.
            var screenBlocks = screen.Children.Recursive().OfType<BlockRegion>().ToArray();
            foreach (var blockRegion in screenBlocks)
            {
                Check(screen, blockRegion);
            }
            
            // Validate Screen's ScreenBlock.
            Check<ChartScreenBlock, ChartScreenBlockSeries>(screenBlocks);
            // Dashboard blocks are checked with the chart series property type, the same as chart
            // blocks.
            Check<DashboardScreenBlock, ChartScreenBlockSeries>(screenBlocks);
            Check<DetailsScreenBlock, DetailsScreenBlockProperty>(screenBlocks);
            Check<GridScreenBlock, GridScreenBlockProperty>(screenBlocks);
        }

        private void Check(Screen screen, IActionItem actionItem)
        {
            BasicValidation(actionItem, a => GetObjectName("Screen action", screen, a));
        }

        private void Check(Screen screen, SplitContainer splitContainer)
        {
            BasicValidation(splitContainer, s => GetObjectName("Screen split container", screen, s));
        }

        private void Check(Screen screen, BlockRegion blockRegion)
        {
            BasicValidation(blockRegion, b => GetObjectName("Screen block region", screen, b));
        }

        private void Check<TScreenBlock, TScreenBlockProperty>(IEnumerable<BlockRegion> blockRegions)
            where TScreenBlock : ScreenBlock<TScreenBlockProperty>
            where TScreenBlockProperty : ScreenBlockProperty, new()
        {
            // Only regions whose ScreenBlock is of the requested block type are passed on, which
            // guarantees the cast in the per-region overload succeeds.
            foreach (var blockRegion in blockRegions.Where(b => b.ScreenBlock is TScreenBlock))
            {
                Check<TScreenBlock, TScreenBlockProperty>(blockRegion);
            }
        }

        private void Check<TScreenBlock, TScreenBlockProperty>(BlockRegion blockRegion)
            where TScreenBlock : ScreenBlock<TScreenBlockProperty>
            where TScreenBlockProperty : ScreenBlockProperty, new()
        {
            // The cast goes through object so the compiler accepts a conversion to the type
            // parameter; the runtime type was already confirmed by the caller's filter.
            var screenBlock = (TScreenBlock)(object)blockRegion.ScreenBlock;
            // The label comes from the enclosing region rather than the block itself, e.g. "Block
            // region - [Sidebar]".
            BasicValidation(screenBlock, _ => GetObjectName("Block region", blockRegion));
        }

        private void Check(Wizard wizard)
        {
            BasicValidation(wizard, w => GetObjectName("Wizard", w));


            // Validate Wizard's Components.
            foreach (var page in wizard.GetAllPages())
            {
                Check(wizard, page);
            }
            // Controls are validated only on pages that are StepWizardPage instances; other page
            // kinds contribute just their own page-level check above.
            foreach (var control in wizard.GetAllPages().OfType<StepWizardPage>().SelectMany(p => p.Controls))
            {
                Check(wizard, control);
            }
        }

        private void Check(Wizard wizard, IWizardPage page)
        {
            // A page that is not a WizardPage makes this cast throw; the exception ends the walk
            // and becomes the inconsistent-state error in Validate.
            BasicValidation((WizardPage)page, p => GetObjectName("Wizard page", wizard, p));
        }

        private void Check(Wizard wizard, PropertyControl control)
        {
            BasicValidation(control, c => GetObjectName("Wizard control", wizard, c));
        }

        private void Check(ClientActionImplementationService clientActionImplementationService)
        {
            BasicValidation(clientActionImplementationService, s => GetObjectName("Client action service", s));


            // Validate Client Action Service's Components.
            foreach (var actionImplementation in clientActionImplementationService.Implementations.AsEnumerable())
            {
                Check(clientActionImplementationService, actionImplementation);
            }
        }

        private void Check(ClientActionImplementationService clientActionImplementationService,
            ActionImplementation actionImplementation)
        {
            BasicValidation(actionImplementation,
                a => GetObjectName("Client action", clientActionImplementationService, a));
        }

        private void Check(ServerActionImplementationService serverActionImplementationService)
        {
            BasicValidation(serverActionImplementationService, s => GetObjectName("Server action service", s));


            // Validate Server Action Service's Components.
            foreach (var actionImplementation in serverActionImplementationService.Implementations.AsEnumerable())
            {
                Check(serverActionImplementationService, actionImplementation);
            }
        }

        private void Check(ServerActionImplementationService serverActionImplementationService,
            ActionImplementation actionImplementation)
        {
            BasicValidation(actionImplementation,
                a => GetObjectName("Server action", serverActionImplementationService, a));
        }

        private void Check(ClientGlobalContext clientGlobalContext)
        {
            // The context is passed as both parent and object, so its label repeats its own name,
            // e.g. "Client context - [Main.Main]".
            BasicValidation(clientGlobalContext, c => GetObjectName("Client context", clientGlobalContext, c));
        }

        private void Check(ServerGlobalContext serverGlobalContext)
        {
            BasicValidation(serverGlobalContext, c => GetObjectName("Server context", serverGlobalContext, c));
            // This warning is added for every server context, whether or not the validation
            // service reported anything for it.
            Logger.Add(LogSeverity.Warning, GetObjectName("Server context", serverGlobalContext), "Export",
                "Generated ServerContext uses NotImplementedException placeholders. Replace the generated ServerContext.cs via custom code with a real implementation (e.g. ISecurityService). A second partial cannot declare the same properties.",
                serverGlobalContext);
        }

        private void Check(EnumType enumType)
        {
            BasicValidation(enumType, e => GetObjectName("Enum", e));
        }

        private void Check(CustomType customType)
        {
            BasicValidation(customType, t => GetObjectName("Custom type", t));
        }

        private void Check(IFileStorage fileStorage)
        {
            BasicValidation(fileStorage, s => GetObjectName("File storage", s));
        }

        private void Check(INotifier notifier)
        {
            BasicValidation(notifier, n => GetObjectName("Notifier", n));
        }

        private void Check(GlobalPermissions permissions)
        {
            // The permissions container has no name, so its label is just "Permissions"; each
            // contained permission is then checked with its own name.
            BasicValidation(permissions, _ => GetObjectName("Permissions"));
            foreach (var permission in permissions.Permissions)
            {
                Check(permission);
            }
        }

        private void Check(GlobalPermission permission)
        {
            BasicValidation(permission, p => GetObjectName("Permission", p));
        }

        /// <summary>
        /// Runs the validation service three times, once per ValidationType, and maps Error,
        /// Warning and Info to the matching log severities. The label function is invoked only when
        /// a problem is logged, so nodes without problems never build a label string.
        /// </summary>
        private void BasicValidation<T>(T data, Func<T, string> logMessage) where T : class, ITreeItemModel
        {
            // The three result sets are fetched before any logging, so all of a node's errors are
            // added ahead of its warnings, which come ahead of its informational messages.
            var structuralProblems = ValidationService.Validate(data, ValidationType.Error);
            var logicalProblems = ValidationService.Validate(data, ValidationType.Warning);
            var generationProblems = ValidationService.Validate(data, ValidationType.Info);
            foreach (var problem in structuralProblems)
            {
                Logger.Add(LogSeverity.Error, logMessage(data), problem.PropertyName, problem.ErrorMessage, data);
            }
            foreach (var problem in logicalProblems)
            {
                Logger.Add(LogSeverity.Warning, logMessage(data), problem.PropertyName, problem.ErrorMessage, data);
            }
            foreach (var problem in generationProblems)
            {
                Logger.Add(LogSeverity.Information, logMessage(data), problem.PropertyName, problem.ErrorMessage, data);
            }
        }

        #endregion

        #region - IPreBuilderValidationLogicResult Implementation -

        /// <summary>
        /// HasErrors and HasWarnings derive from the counts; a run that logs only information
        /// messages reports neither.
        /// </summary>
        public bool HasErrors => ErrorsCount > 0;
        public bool HasWarnings => WarningsCount > 0;
        /// <summary>
        /// Both counts scan the whole Messages collection on every access, so they include any
        /// entries the view model held before this run.
        /// </summary>
        public int ErrorsCount => Logger.Messages.Count(message => message.Severity == LogSeverity.Error);
        public int WarningsCount => Logger.Messages.Count(message => message.Severity == LogSeverity.Warning);

        #endregion

        #region - Helper Functions -

        private static string GetObjectName(string type)
        {
            return $"{type}";
        }

        private static string GetObjectName(string type, INamedObject obj)
        {
            // A null object yields a placeholder name, e.g. "Enum - [<unknown>]"; otherwise "Enum
            // - [Color]".
            return $"{type} - [{obj?.Name ?? "<unknown>"}]";
        }

        private static string GetObjectName(string type, INamedObject parent, INamedObject obj)
        {
            // The parent must be non-null because its Name is read directly. When the child's own
            // Name is null, a PropertyControl falls back to its Member's name. For example, a
            // wizard "Signup" with a control bound to member "Email" gives "Wizard control -
            // [Signup.Email]", and when neither name is available it gives "Wizard control -
            // [Signup.<unknown>]".
            return $"{type} - [{parent.Name}.{obj?.Name ?? (obj as PropertyControl)?.Member?.Name ?? "<unknown>"}]";
        }

        #endregion
    }
}
