/*
 * Sends mail through Simple MAPI. SendMail turns the recipient and attachment lists into unmanaged
 * arrays and links them from a MapiMessage. It then calls MAPISendMail with the logon-UI and
 * dialog flags, so the mail program shows a filled-in compose window. A finally block releases the
 * arrays whether the call returns or throws. The result is true only when MAPISendMail returns
 * zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BusinessFramework.Client.Contracts.Services.MailNotifier;

namespace BusinessFramework.Client.Common.Services.MailNotifier
{
	/// <summary>
	/// Sends mail through the user's mail program (Simple MAPI).
	/// </summary>
	public interface IMAPIMailNotifierService : IMailNotifierService
	{
	}

	/// <summary>
	/// Opens the mail program's compose window (Simple MAPI MAPISendMail) filled with the message; the
	/// user sends it. True when the mail program accepted the message.
	/// </summary>
	public sealed class MAPIMailNotifierService : IMAPIMailNotifierService
	{
		/// <summary>
		/// These are Simple MAPI values. MAPI_LOGON_UI lets the mail program prompt for logon, and
		/// MAPI_DIALOG shows the compose dialog. MapiTo and MapiCc are the recipient classes for To
		/// and Cc.
		/// </summary>
		private const int MapiLogonUi = 0x1;
		private const int MapiDialog = 0x8;
		private const int MapiTo = 1;
		private const int MapiCc = 2;

		public bool SendMail(string subject, string message, string attachmentPath = null, string[] recipients = null, string[] ccRecipients = null)
		{
			// To recipients come first, then Cc. Each Address gets the "SMTP:" address-type
			// prefix, while Name keeps the text as given.
			var recipientDescs = (recipients ?? new string[0]).Select(r => new MapiRecipDesc { RecipClass = MapiTo, Name = r, Address = "SMTP:" + r })
				.Concat((ccRecipients ?? new string[0]).Select(r => new MapiRecipDesc { RecipClass = MapiCc, Name = r, Address = "SMTP:" + r })).ToList();
			// A null path or a file that does not exist gives an empty list, so no attachment is
			// sent. Position -1 tells MAPI not to place the file inside the body text.
			var fileDescs = attachmentPath != null && File.Exists(attachmentPath)
				? new List<MapiFileDesc> { new MapiFileDesc { Position = -1, Path = attachmentPath, Name = Path.GetFileName(attachmentPath) } }
				: new List<MapiFileDesc>();
			var mapiMessage = new MapiMessage { Subject = subject, NoteText = message, RecipCount = recipientDescs.Count, FileCount = fileDescs.Count };
			try
			{
				mapiMessage.Recips = ToArray(recipientDescs);
				mapiMessage.Files = ToArray(fileDescs);
				return MAPISendMail(IntPtr.Zero, IntPtr.Zero, mapiMessage, MapiLogonUi | MapiDialog, 0) == 0;
			}
			finally
			{
				// The counts come from the managed lists and match what ToArray wrote. Free skips
				// a Zero pointer, which stands for an empty list.
				Free<MapiRecipDesc>(mapiMessage.Recips, recipientDescs.Count);
				Free<MapiFileDesc>(mapiMessage.Files, fileDescs.Count);
			}
		}

		private static IntPtr ToArray<T>(IList<T> items)
		{
			if (items.Count == 0) return IntPtr.Zero;
			var size = Marshal.SizeOf<T>();
			var array = Marshal.AllocHGlobal(size * items.Count);
			for (var i = 0; i < items.Count; i++)
			{
				Marshal.StructureToPtr(items[i], array + i * size, false);
			}
			return array;
		}

		private static void Free<T>(IntPtr array, int count)
		{
			if (array == IntPtr.Zero) return;
			for (var i = 0; i < count; i++)
			{
				// DestroyStructure releases the ANSI strings that StructureToPtr allocated for
				// each element, before the whole block is freed.
				Marshal.DestroyStructure<T>(array + i * Marshal.SizeOf<T>());
			}
			Marshal.FreeHGlobal(array);
		}

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private sealed class MapiMessage
		{
			public int Reserved;
			public string Subject;
			public string NoteText;
			public string MessageType;
			public string DateReceived;
			public string ConversationId;
			public int Flags;
			public IntPtr Originator;
			public int RecipCount;
			public IntPtr Recips;
			public int FileCount;
			public IntPtr Files;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiRecipDesc
		{
			public int Reserved;
			public int RecipClass;
			public string Name;
			public string Address;
			public int EntryIdSize;
			public IntPtr EntryId;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiFileDesc
		{
			public int Reserved;
			public int Flags;
			public int Position;
			public string Path;
			public string Name;
			public IntPtr FileType;
		}
	}
}
