/*
 * Compares two objects of the same type by reflection and returns a flat list of differences, one
 * PropertyChangeInfo per changed property or collection entry. GetChangedProperties starts the
 * recursive FillChangedProperties, which walks public readable properties, skips keys, state flags
 * and attribute-excluded members, and descends into dictionaries, collections and equal
 * reference-type values. Each change carries a dotted path, in which collection entries appear as
 * {TypeName} segments, plus a holder string that PropertyChangeInfo later merges into a readable
 * path. Values are stored as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;

namespace BusinessFramework.Client.Contracts.Utils.Compare
{
	public static class ObjectPropertyComparer
	{
		/// <summary>
		/// A call reaching depth 5 returns at once, so members nested more than five levels below
		/// the roots are never compared and produce no entries.
		/// </summary>
		private const int _maxDepth = 5;

		public static IReadOnlyCollection<PropertyChangeInfo> GetChangedProperties(object obj1, object obj2, IList<string> ignoreProperties = null)
		{
			List<PropertyChangeInfo> changedProperties = new List<PropertyChangeInfo>();
			// Both roots are seeded into the visited list so that a nested data object pointing
			// back to either root is not walked again.
			FillChangedProperties(obj1, obj2, changedProperties, null, null, ignoreProperties, 0, new List<object> {obj1, obj2}.ToList());
			return changedProperties;
		}

		private static void FillChangedProperties(object obj1, object obj2, IList<PropertyChangeInfo> changedProperties, string parentPropertyName,
			string parentObjectName, IList<string> ignoreProperties, int depth, List<object> comparedObjects)
		{
			if (depth >= _maxDepth)
				return;
			if (obj1 == null)
				throw new ArgumentNullException("obj1");
			if (obj2 == null)
				throw new ArgumentNullException("obj2");

			if (changedProperties == null)
				throw new ArgumentNullException("changedProperties");

			// Types must match exactly; comparing a base instance with a derived one throws
			// instead of comparing their shared properties.
			if (obj1.GetType() != obj2.GetType())
				throw new ArgumentException("Object types are different.");

			var properties = obj1.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			foreach (PropertyInfo pi in properties)
			{
				if (pi.CanRead)
				{
					// Keys and state flags are never compared; together with the suffix check
					// below, a property such as CustomerId is skipped as well.
					switch (pi.Name)
					{
						case "Id":
						case "IsNew":
						case "IsDirty":
						case "AutoValidate":
						case "IsValid":
							continue;
					}
					if (pi.Name.EndsWith("Id"))
						continue;

					if (GridInvisibleAttribute.Get(pi.DeclaringType).Contains(pi.Name))
						continue;

					if (NotComparedAttribute.Get(pi.DeclaringType).Contains(pi.Name))
						continue;

					var browsable = Attribute.GetCustomAttribute(pi, typeof(BrowsableAttribute)) as BrowsableAttribute;
					if (browsable != null && !browsable.Browsable)
						continue;
					
					// Paths accumulate from the parent, so parent Address and property City give
					// Address.City, and ignoreProperties must list that full dotted path to
					// exclude a nested member.
					var path = (string.IsNullOrEmpty(parentPropertyName) ? "" : parentPropertyName + ".") + pi.Name;
					if (ignoreProperties != null && ignoreProperties.Contains(path))
						continue;
					object val1 = pi.GetValue(obj1, null);
					var val2 = pi.GetValue(obj2, null);

					if (val1 == null && val2 == null)
						continue;
					if (val1 is IDictionary || val2 is IDictionary)
					{
						// When only one side holds a dictionary the whole property is recorded; a
						// null new side stops there, while a null old side also lists every new
						// entry as added.
						if ((val1 == null) ^ (val2 == null))
						{
							changedProperties.Add(new PropertyChangeInfo(path, val1, val2, parentObjectName));
							if (val2 == null)
								continue;
						}
						var list1 = (IDictionary) val1;
						// A copy of the second dictionary lets matched keys be removed, so
						// whatever remains after the loop is the set of entries that exist only on
						// the new side.
						var list2 = new Hashtable((IDictionary) val2);
						if (list1 != null)
							foreach (DictionaryEntry item in list1)
							{
								if (list2.Contains(item.Key))
								{
									var objectItem1 = item.Value;
									var objectItem2 = list2[item.Key];
									list2.Remove(item.Key);
									if (objectItem1 == null && objectItem2 == null)
										continue;
									var currentHolder = (string.IsNullOrEmpty(parentObjectName) ? "" : parentObjectName + "/") +
									                    (objectItem1 ?? objectItem2);
									if ((objectItem1 == null) ^ (objectItem2 == null))
										changedProperties.Add(new PropertyChangeInfo(path, objectItem1, objectItem2, currentHolder));
									else
									{
										var entryType = (objectItem1 ?? objectItem2).GetType();
										// Primitive and string entries are compared directly and
										// recorded under the parent holder, not the entry holder.
										if (entryType.IsPrimitive || entryType == typeof (string))
										{
											if (!Equals(objectItem1, objectItem2))
												changedProperties.Add(new PropertyChangeInfo(path, objectItem1, objectItem2, parentObjectName));
											continue;
										}
										// Nested paths mark the entry with its type name, for
										// example Lines.{OrderLine}, which PropertyPath later
										// replaces with the holder text.
										var propertyPrefix = path + ".{" + entryType.Name + "}";

										FillChangedProperties(objectItem1, objectItem2, changedProperties, propertyPrefix,
											currentHolder, ignoreProperties, depth + 1, comparedObjects);
									}
								}
								else
									changedProperties.Add(new PropertyChangeInfo(path, item.Value, null, parentObjectName));
							}
						foreach (DictionaryEntry item in list2)
							changedProperties.Add(new PropertyChangeInfo(path, null, item.Value, parentObjectName));
					}
					else if (val1 is ICollection || val2 is ICollection)
					{
						// Byte arrays are not compared element by element: the property is
						// recorded whenever either side is a byte array.
						if (val1 is byte[] || val2 is byte[])
							changedProperties.Add(new PropertyChangeInfo(path, val1, val2, parentObjectName));
						else
						{
							if ((val1 == null) ^ (val2 == null))
							{
								changedProperties.Add(new PropertyChangeInfo(path, val1, val2, parentObjectName));
								if (val2 == null)
									continue;
							}
							var list1 = (ICollection) val1;
							// Items are matched by Equals, not by position, and each match is
							// removed from the copy so duplicates pair one to one: old [a, a, b]
							// against new [a, b] reports one a as removed.
							var list2 = new ArrayList((ICollection) val2);
							if (list1 != null)
								foreach (var item in list1)
								{
									if (list2.Contains(item))
									{
										var objectItem = list2[list2.IndexOf(item)];
										list2.Remove(objectItem);
										if (item == null && objectItem == null)
											continue;
										var itemType = (item ?? objectItem).GetType();
										// Equal primitive or string items need no further check;
										// other matched pairs are compared property by property.
										if ((itemType.IsPrimitive || itemType == typeof (string))) 
											continue;
										var propertyPrefix = path + ".{" + itemType.Name + "}";
										var currentHolder = (string.IsNullOrEmpty(parentObjectName) ? "" : parentObjectName + "/") +
										                    (item ?? objectItem);
										FillChangedProperties(item, objectItem, changedProperties, propertyPrefix, currentHolder,
											ignoreProperties, depth + 1, comparedObjects);
									}
									else
										changedProperties.Add(new PropertyChangeInfo(path, item, null, parentObjectName));
								}
							foreach (var item in list2)
								changedProperties.Add(new PropertyChangeInfo(path, null, item, parentObjectName));
						}
					}
					else if ((val1 == null) ^ (val2 == null))
						changedProperties.Add(new PropertyChangeInfo(path, val1, val2, parentObjectName));
					else
					{
						Type t = pi.PropertyType;

						if (val1 != null || val2 != null)
						{
							if ((val1 == null) ^ (val2 == null))
								changedProperties.Add(new PropertyChangeInfo(path, val1, val2, parentObjectName));
							else if (t == typeof (DateTime) || t == typeof (DateTime?))
							{
								// Dates are cut to whole seconds before comparing, so 10:15:30.4
								// and 10:15:30.9 count as equal; the recorded values are the
								// untruncated ones.
								var date1 = (DateTime?) val1;
								var date2 = (DateTime?) val2;
								if (date1 != null)
									date1 = new DateTime(date1.Value.Year, date1.Value.Month, date1.Value.Day, date1.Value.Hour,
										date1.Value.Minute, date1.Value.Second);
								if (date2 != null)
									date2 = new DateTime(date2.Value.Year, date2.Value.Month, date2.Value.Day, date2.Value.Hour,
										date2.Value.Minute, date2.Value.Second);
								if (!Equals(date1, date2))
									changedProperties.Add(new PropertyChangeInfo(path, val1, val2, parentObjectName));
							}
							else if (t.IsClass && t != typeof (string))
							{
								// Equal reference-type values are walked for inner changes, while
								// unequal ones are recorded as a single change without descending.
								if (Equals(val1, val2))
								{
									// Data objects already visited during this comparison are
									// skipped to stop cycles; other reference types rely on the
									// depth limit alone.
									if (val1 is IAbstractDataObject)
									{
										if (comparedObjects.Any(o => val1 == o))
											continue;
										comparedObjects.Add(val1);
									}
									if (t.GetCustomAttributes(typeof(NotComparedAttribute), true).Length == 0)
										FillChangedProperties(val1, val2, changedProperties, path, parentObjectName, ignoreProperties, depth + 1, comparedObjects);
								}
								else
									changedProperties.Add(new PropertyChangeInfo(path, val1, val2, parentObjectName));
							}
							else if (t != typeof (string) || !string.IsNullOrEmpty(Convert.ToString(val1)) ||
							         !string.IsNullOrEmpty(Convert.ToString(val2)))
							{
								// Value types and strings fall through to Equals on the boxed
								// values, so an int property holding 5 on both sides matches.
								if (!Equals(val1, val2))
									changedProperties.Add(new PropertyChangeInfo(path, val1, val2, parentObjectName));
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// One recorded difference with both values already converted to text; the parameterless
	/// constructor leaves every property null.
	/// </summary>
	public class PropertyChangeInfo
	{
		public PropertyChangeInfo() { }

		public PropertyChangeInfo(string propertyName, object oldValue, object newValue, string propertyHolder)
		{
			PropertyName = propertyName;
			OldValue = ToString(oldValue);
			NewValue = ToString(newValue);
			PropertyHolder = propertyHolder;
		}
		/// <summary>
		/// Collections become a fixed marker instead of their element text; other values go through
		/// Convert.ToString with the current culture.
		/// </summary>
		private string ToString(object value)
		{
			if (value == null)
				return null;
			if (value is ICollection)
				return "<collection>";
			return Convert.ToString(value);
		}

		[GridInvisible]
		public string PropertyHolder { get; set; }

		[GridInvisible]
		public string PropertyName { get; set; }

		[System.ComponentModel.DataAnnotations.Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(OldValue))]
		public string OldValue { get; set; }
		[System.ComponentModel.DataAnnotations.Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(NewValue))]
		public string NewValue { get; set; }

		private static readonly System.Text.RegularExpressions.Regex _r = new System.Text.RegularExpressions.Regex("{.*?}");

		[System.ComponentModel.DataAnnotations.Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(PropertyPath))]
		public string PropertyPath
		{
			get
			{
				if (string.IsNullOrEmpty(PropertyHolder))
					return PropertyName;

				var matchCollection = _r.Matches(PropertyName);
				var holders = PropertyHolder.Split(',');
				if (holders.Length != matchCollection.Count)
					return string.Format("<ERROR>   {0}|{1}", PropertyName, PropertyHolder);
				var sb = new System.Text.StringBuilder(PropertyName);
				// Replacing from the last match backwards keeps the indexes of the earlier matches
				// valid while the lengths change.
				for (var x = matchCollection.Count - 1; x >= 0;x--)
				{
					System.Text.RegularExpressions.Match match = matchCollection[x];
					sb.Remove(match.Index, match.Length).Insert(match.Index, "{" + holders[x] + "}");
				}
			   return sb.ToString();
			}

		}

	}
}
