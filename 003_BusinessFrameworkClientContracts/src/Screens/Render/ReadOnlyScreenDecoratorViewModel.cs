/*
 * Wraps a screen view model as a read-only version of it. Data blocks and sealing pass through to
 * the wrapped model, custom areas are hidden, and only commands whose action name ends with View
 * or Refresh are exposed.
 */
using System;

using BusinessFramework.Client.Contracts.Screens.DataBlocks;

namespace BusinessFramework.Client.Contracts.Screens.Render
{
    public sealed class ReadOnlyScreenDecoratorViewModel : IScreenViewModel
    {
        #region Fields

        private readonly IScreenViewModel _screenViewModel;

        #endregion

        #region Constructor

        public ReadOnlyScreenDecoratorViewModel(IScreenViewModel screenViewModel)
        {
            _screenViewModel = screenViewModel;
        }

        #endregion

        public IScreenBlockViewModel GetDataBlock(string dataBlockName)
        {
            return _screenViewModel.GetDataBlock(dataBlockName);
        }

        public object GetDataBlockCustomArea(string dataBlockName)
        {
            return null;
        }

        public IScreenCommand GetCommand(string actionName)
        {
            // Example: OrderView and Refresh pass through, while Delete returns null. EndsWith
            // here is case-sensitive, so orderview is blocked, and a null name throws.
            if (actionName.EndsWith("View") || actionName.EndsWith("Refresh"))
                return _screenViewModel.GetCommand(actionName);

            return null;
        }

        public bool IsSealed => _screenViewModel.IsSealed;

        public void Seal()
        {
            _screenViewModel.Seal();
        }
    }
}
