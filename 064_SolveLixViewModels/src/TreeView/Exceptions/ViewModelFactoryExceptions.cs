using System;

namespace SolveLix.ViewModels.TreeView.Exceptions
{
    /// <summary>
    /// No creator is registered for the model or view model type.
    /// </summary>
    public sealed class ViewModelMissedCreatorException : Exception
    {
        public ViewModelMissedCreatorException(Type type)
            : base($"No view model creator is registered for type '{type}'.")
        {
            Type = type;
        }

        public Type Type { get; }
    }

    /// <summary>
    /// The view model type is already registered in the factory.
    /// </summary>
    public sealed class ViewModelFactoryAlreadyRegisteredTypeException : Exception
    {
        public ViewModelFactoryAlreadyRegisteredTypeException(Type type)
            : base($"View model type '{type}' is already registered.")
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
