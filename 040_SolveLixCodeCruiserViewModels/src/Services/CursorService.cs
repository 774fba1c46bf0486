using System;
using System.Windows.Input;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Services
{
    /// <summary>
    ///     Temporarily sets the cursor exposed by an <see cref="ICursorViewModel" /> and,
    ///     when disposed, sets it back to the override cursor captured at creation.
    /// </summary>
    internal class CursorService : IDisposable
    {
        private readonly ICursorViewModel _cursorViewModel;
        private readonly Cursor _cursor;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CursorService" /> class.
        /// </summary>
        /// <param name="cursorViewModel">The view model.</param>
        /// <param name="cursor">The cursor.</param>
        private CursorService(ICursorViewModel cursorViewModel, Cursor cursor)
        {
            _cursorViewModel = cursorViewModel;
            _cursor = cursor;
        }

        #region Implementation of IDisposable

        /// <summary>
        ///     Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            _cursorViewModel.Cursor = _cursor;
        }

        #endregion

        /// <summary>
        ///     Sets the cursor of the view model to <see cref="Cursors.AppStarting"/>
        /// </summary>
        /// <param name="cursorViewModel">The view model.</param>
        public static IDisposable AppStarting(ICursorViewModel cursorViewModel)
        {
            return OverridaCursor(Cursors.AppStarting, cursorViewModel);
        }

        /// <summary>
        ///     Sets the cursor of the view model to <see cref="Cursors.Wait"/>
        /// </summary>
        /// <param name="cursorViewModel">The view model.</param>
        public static IDisposable Wait(ICursorViewModel cursorViewModel)
        {
            return OverridaCursor(Cursors.Wait, cursorViewModel);
        }

        /// <summary>
        /// Captures Mouse.OverrideCursor, not the view model's current cursor, so disposing sets
        /// the view model to whatever global override was active (possibly null). Intended for use
        /// in a using block so the cursor is reset even when an exception is thrown.
        /// </summary>
        private static IDisposable OverridaCursor(Cursor cursor, ICursorViewModel cursorViewModel)
        {
            var cursorService = new CursorService(cursorViewModel, Mouse.OverrideCursor);
            cursorViewModel.Cursor = cursor;
            
            return cursorService;
        }
    }
}
