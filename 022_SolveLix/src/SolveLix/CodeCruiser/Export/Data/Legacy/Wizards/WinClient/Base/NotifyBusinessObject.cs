/*
 * Base for exportable wizard business objects. It adds a selection flag to the named object it
 * inherits and supplies the export members. Its stream Export overloads throw
 * NotSupportedException until a derived class overrides them. It also carries CompareResultList,
 * which collects one text line for each differing property between a source and a target. That
 * list is tested against the CompareResult enum through overloaded == and != operators.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base
{
	[System.Diagnostics.DebuggerDisplay("Name = {Name}")]
	public abstract class NotifyBusinessObject : TopBindableObject,
		INotifyBusinessObject
	{
		/// <summary>
		/// Excluded from both binary and XML serialization, so a selection is not persisted, and
		/// setting Selected only stores the value.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private bool _selected;

		protected NotifyBusinessObject()
		{
		}

		protected NotifyBusinessObject(NotifyBusinessObject origin)
			: base(origin)
		{
		}

		[Browsable(false)]
		public virtual bool Selected
		{
			get { return _selected; }
			set
			{
				_selected = value;
			}
		}

		private bool IsSameType<T>()
		{
			return typeof(T) == GetType();
		}

		#region IExportData Members

		public virtual string GetExportName(string dependUponExportName)
		{
			return Name;
		}

		public virtual void Export(Stream stream, ITransformationContext context, IPlatform platform)
		{
			throw new NotSupportedException();
		}

		public virtual void Export(Stream stream, ITransformationContext context, IPlatform platform, IPlatform sqlPlatform)
		{
			throw new NotSupportedException();
		}

		[Browsable(false)]
		public virtual IExportImportConfiguration ExportImportConfiguration
		{
			// Built anew on each read by calling ToExportFile on this object with null, null and
			// false.
			get { return this.ToExportFile(null, null, false); }
		}

		#endregion

		#region Nested type: CompareResult

		[System.Serializable]
		[System.Diagnostics.DebuggerDisplay("{Result}")]
		public sealed class CompareResultList
		{
			/// <summary>
			/// Private, so instances come only from CreateEmpty.
			/// </summary>
			private CompareResultList()
			{
			}

			private readonly IList<string> _compareResult = new List<string>();

			public string SourceName { get; set; }

			public string TargetName { get; set; }

			public int SourceHashCode { get; set; }

			public int TargetHashCode { get; set; }

			public bool HasModificationInfo
			{
				get { return _compareResult.Count > 0; }
			}

			public string Result
			{
				get
				{
					if (!HasModificationInfo)
						return "No modification";
					return ShowResult();
				}
			}

			/// <summary>
			/// Appends one formatted line, and a null or empty value appears as the word empty.
			/// Example: ("Width", "10", null) adds Width --- '10' &lt;&gt; 'empty'.
			/// </summary>
			public void AddModifiedProperty(string propertyName, string sourceValue = "", string targetValue = "")
			{
				_compareResult.Add($"{propertyName} --- '{(string.IsNullOrEmpty(sourceValue) ? "empty" : sourceValue)}' <> '{(string.IsNullOrEmpty(targetValue) ? "empty" : targetValue)}'");
			}

			private string ShowResult()
			{
				var result = new StringBuilder();
				// Lines are numbered from 1 through IndexOf, so an entry repeated word for word
				// shows the number of its first occurrence.
				foreach (var s in _compareResult)
				{
					result.AppendLine($"{_compareResult.IndexOf(s) + 1}) {s}");
				}
				return result.ToString();
			}

			public override bool Equals(object obj)
			{
				return base.Equals(obj);
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}

			public override string ToString()
			{
				return Result;
			}

			public static CompareResultList CreateEmpty()
			{
				return new CompareResultList();
			}

			/// <summary>
			/// Checks run in order and the first match wins. A null list matches only Null, and
			/// resultList == null here is a reference test because null cannot be a CompareResult.
			/// A list with entries matches NotEqual. Equal hash codes plus ordinally equal names
			/// match ReferenceEquals. An empty list matches Equal. Unknown never matches. Example:
			/// an empty list whose source and target share name and hash code is == both
			/// ReferenceEquals and Equal.
			/// </summary>
			public static bool operator ==(CompareResultList resultList, CompareResult result)
			{
				if (resultList == null && result == CompareResult.Null)
					return true;
				if (resultList == null)
					return false;
				if (resultList.HasModificationInfo && result == CompareResult.NotEqual)
					return true;
				if (resultList.SourceHashCode == resultList.TargetHashCode && string.CompareOrdinal(resultList.SourceName, resultList.TargetName) == 0 && result == CompareResult.ReferenceEquals)
					return true;
				if (!resultList.HasModificationInfo && result == CompareResult.Equal)
					return true;
				return false;
			}

			public static bool operator !=(CompareResultList resultList, CompareResult result)
			{
				return !(resultList == result);
			}
		}

		public enum CompareResult
		{
			Equal,
			NotEqual,
			Null,
			ReferenceEquals,
			Unknown,
		}
		#endregion
	}
}
