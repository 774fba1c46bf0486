using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.Compare.Contracts;
using SolveLix.Data.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Compare
{
    public partial class ImportManager
    {
        /// <summary>
        /// Applies one pair to the model: an added database object is created with its settings and
        /// target name, a checked removed one is taken out, a checked changed one takes the database
        /// settings. Returns the model object that remains (default when removed) and the trace
        /// text (null when nothing changed).
        /// </summary>
        private T Sync<T, TSettings>(
            ImportPair obj,
            Func<TSettings, T> createFunc,
            Action<T> removeFunc, out string message)
            where T : ITreeItemModel, IDatabaseMapped<TSettings>
            where TSettings : IDatabaseObjectSettings
        {
            message = null;
            var model = (T)obj.SolutionTarget.Model;

            switch (obj.Status)
            {
                case CompareStatus.Added:
                    var settings = (TSettings)obj.Source.Settings;
                    model = createFunc(settings);
                    if (model == null)
                    {
                        return default;
                    }

                    model.DatabaseMapping = settings;
                    if (!string.IsNullOrEmpty(obj.SolutionTarget.Name))
                    {
                        model.Name = obj.SolutionTarget.Name;
                    }

                    obj.SolutionTarget.Synchronized = model;
                    message = GetTraceName(model, obj) + " added.";
                    return model;

                case CompareStatus.Removed when obj.SyncProperties:
                    removeFunc(model);
                    message = GetTraceName(model, obj) + " removed.";
                    return default;

                case CompareStatus.NonEqual when obj.SyncProperties && obj.PropertiesStatus == CompareStatus.NonEqual:
                    model.DatabaseMapping = (TSettings)obj.Source.Settings;
                    message = GetTraceName(model, obj) + " changed: " + string.Join(", ", obj.Properties
                        .Where(p => p.Status != CompareStatus.Equals)
                        .Select(GetDisplayPropertyName<T, TSettings>)) + ".";
                    return model;

                default:
                    return model;
            }
        }

        private static string GetTraceName(ITreeItemModel model, ImportPair obj) =>
            model.TraceName ?? obj.SyncObj.Settings.Name;
    }
}
