/*
 * Holds one item's fixed id and display name plus a toggle flag; changing the flag raises its
 * property notification and then calls the handler registered through SetChangeHandler.
 */
using System;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
	/// <summary>
	/// One discovered AI model with enable toggle for multi-select
	/// </summary>
	public sealed class AiModelToggleItemViewModel : NotifyObject
	{
		private bool _isEnabled;
		private Action _onChanged;

		public AiModelToggleItemViewModel(string id, string displayName, bool isEnabled)
		{
			Id = id;
			DisplayName = displayName;
			_isEnabled = isEnabled;
		}

		public string Id { get; }

		public string DisplayName { get; }

		public bool IsEnabled
		{
			get
			{
				return _isEnabled;
			}
			set
			{
				// Assigning the same value returns early, so neither the notification nor the
				// handler fires.
				if (_isEnabled == value)
				{
					return;
				}

				_isEnabled = value;
				OnPropertyChanged(nameof(IsEnabled));
				_onChanged?.Invoke();
			}
		}

		public void SetChangeHandler(Action onChanged)
		{
			_onChanged = onChanged;
		}
	}
}
