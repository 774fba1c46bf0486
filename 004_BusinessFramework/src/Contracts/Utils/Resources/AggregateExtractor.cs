/*
 * Combines several named-stream extractors into one read-only view, each registered under a
 * prefix. Names lists child names as prefix, delimiter and name, or the bare name for an empty
 * prefix. GetStream splits the requested name on the delimiter to choose the child extractor.
 * Generating, removing and proposing new names are all refused.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BusinessFramework.Contracts.Utils.Resources
{
	public sealed class AggregateExtractor : INamedStreamExtractor
	{
		public const char DefaultDelimiter = ':';
		private readonly char m_delimiter;
		private readonly Dictionary<string, INamedStreamExtractor> m_extractors;

		public AggregateExtractor()
			: this(DefaultDelimiter)
		{
		}

		public AggregateExtractor(char delimiter)
		{
			m_extractors = new Dictionary<string, INamedStreamExtractor>();
			m_delimiter = delimiter;
		}

		public char Delimiter
		{
			get { return m_delimiter; }
		}

		public void Add(string prefix, INamedStreamExtractor extractor)
		{
			// Adding a duplicate prefix throws ArgumentException from the dictionary, and a null
			// prefix throws ArgumentNullException.
			m_extractors.Add(prefix, extractor);
		}

		public bool Editable
		{
			get { return false; }
		}

		public IEnumerable<string> Names
		{
			get
			{
				foreach (KeyValuePair<string, INamedStreamExtractor> item in m_extractors)
				{
					// Names under an empty prefix carry no delimiter, so GetStream routes them to
					// the extractor registered with an empty key.
					string prefix = string.IsNullOrEmpty(item.Key)
					                	? string.Empty
					                	: item.Key + m_delimiter;
					foreach (string name in item.Value.Names)
					{
						yield return prefix + name;
					}
				}
			}
		}

		public Stream GenerateStream(string name)
		{
			throw new ApplicationException("Try generate stream from read-only extractor");
		}

		public void Remove(string name)
		{
			throw new ApplicationException("Try remove stream from read-only extractor");
		}

		public bool CheckNewName(string name)
		{
			return false;
		}

		public Stream GetStream(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			string[] names = name.Split(m_delimiter);
			string prefix;
			string nameItem;
			// Only exactly one delimiter selects a prefix. "img:logo" gives prefix "img" and name
			// "logo", while "logo" or "a:b:c" go whole to the empty-prefix extractor, if one
			// exists.
			if (names.Length != 2)
			{
				prefix = string.Empty;
				nameItem = name;
			}
			else
			{
				prefix = names[0];
				nameItem = names[1];
			}
			INamedStreamExtractor extractor;
			if (!m_extractors.TryGetValue(prefix, out extractor))
			{
				// An unknown prefix gives null rather than an exception.
				return null;
			}
			return extractor.GetStream(nameItem);
		}
	}
}
