/*
 * Turns /name:value arguments into Parameter values. ReadParams is a deferred iterator, so its
 * null check, optional count check and per-argument parsing run only when the result is
 * enumerated. ReadParamsToDict enumerates at once and keys the results by name. The shared
 * Instance performs no count check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Linq;

namespace DirectoryChangeTracker.StringArgs
{
	public sealed class ParameterParser
	{
		public const int ParameterCountNoCheck = -1;
		public static readonly ParameterParser Instance = new ParameterParser();

		public ParameterParser()
			: this(ParameterCountNoCheck)
		{
		}

		public ParameterParser(System.Int32 parameterCheckCount)
		{
			m_parameterCheckCount = parameterCheckCount;
		}

		public int ParameterCheckCount { [DebuggerStepThrough] get => m_parameterCheckCount; }

		public IEnumerable<Parameter> ReadParams(string[] args)
		{
			if (args == null) throw new ArgumentNullException("args");
			if (m_parameterCheckCount != ParameterCountNoCheck && m_parameterCheckCount != args.Length)
				throw new InvalidParameterCountException();
			foreach (var arg in args)
				yield return ReadParameter(arg);
		}

		public Dictionary<string, Parameter> ReadParamsToDict(string[] args)
		{
			// Duplicate names throw ArgumentException, and keys compare case-sensitively.
			return ReadParams(args).ToDictionary(parameter => parameter.Name);
		}

		private static Parameter ReadParameter(string param)
		{
			// Match is unanchored and the value is greedy, so /path:C:\dir gives the name path and
			// the value C:\dir.
			var match = regex_ParseParam.Match(param);

			string name = null;
			if (match.Groups["paramname"].Success)
			{
				name = match.Groups["paramname"].Value;
			}
			string val = null;
			if (match.Groups["paramvalue"].Success)
			{
				val = match.Groups["paramvalue"].Value;
			}

			Parameter p = new Parameter(name, val);
			// An argument without the pattern, or with an empty value as in /mode:, throws
			// InvalidParameterException.
			if (string.IsNullOrEmpty(p.Name) || string.IsNullOrEmpty(p.Value))
				throw new InvalidParameterException(p);
			return p;
		}
		private static readonly Regex regex_ParseParam = new Regex("/(?<paramname>[a-z_]+):(?<paramvalue>.*)",
			RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_parameterCheckCount;
	}
}
