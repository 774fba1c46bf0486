/*
 * Plain data classes with no behaviour of their own. An index holds the active session id and a
 * list of session summaries. A full session holds its messages, and each message holds its
 * attachments. Every string starts empty and every list starts as a new empty list, so a freshly
 * created object has no null members.
 */
using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Common {

	public sealed class AiChatStoredIndex {

		public string ActiveSessionId { get; set; } = string.Empty;
		public List<AiChatStoredSessionInfo> Sessions { get; set; } = new List<AiChatStoredSessionInfo>();
	}

	public sealed class AiChatStoredSessionInfo {

		public string Id { get; set; } = string.Empty;
		public string Title { get; set; } = string.Empty;
		/// <summary>
		/// Left unset, this is default(DateTime), which is DateTime.MinValue with Kind Unspecified;
		/// nothing here makes the value UTC.
		/// </summary>
		public DateTime UpdatedUtc { get; set; }
	}

	/// <summary>
	/// Besides the summary fields, a full session also carries a FileName and its Messages.
	/// </summary>
	public sealed class AiChatStoredSession {

		public string Id { get; set; } = string.Empty;
		public string FileName { get; set; } = string.Empty;
		public string Title { get; set; } = string.Empty;
		public DateTime UpdatedUtc { get; set; }
		public List<AiChatStoredMessage> Messages { get; set; } = new List<AiChatStoredMessage>();
	}

	public sealed class AiChatStoredMessage {

		public string Role { get; set; } = string.Empty;
		public string Text { get; set; } = string.Empty;
		public string ApiContent { get; set; } = string.Empty;
		public List<AiChatStoredAttachment> Attachments { get; set; } = new List<AiChatStoredAttachment>();
	}

	public sealed class AiChatStoredAttachment {

		public string FileName { get; set; } = string.Empty;
		public string StoredFileName { get; set; } = string.Empty;
		public bool IsImage { get; set; }
		public string ExtractedText { get; set; } = string.Empty;
	}
}
