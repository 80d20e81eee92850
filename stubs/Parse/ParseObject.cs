// Stand-in for the Parse SDK's ParseObject (a game's server): objects saved to an in-memory store in this process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		// Saved copies, per class name, in the order they were first saved.
		private static readonly Dictionary<string, List<ParseObject>> s_store = new Dictionary<string, List<ParseObject>>();
		private static int s_nextId = 1;

		private readonly string m_className;
		private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

		public ParseObject(string className)
		{
			m_className = className;
		}

		public string ObjectId { get; set; }

		/// <summary>
		/// Reading a key that was never set throws KeyNotFoundException, as the SDK does.
		/// </summary>
		public object this[string key]
		{
			get
			{
				object value;
				if (!m_values.TryGetValue(key, out value))
				{
					throw new KeyNotFoundException("ParseObject has no key \"" + key + "\"");
				}
				return value;
			}
			set { m_values[key] = value; }
		}

		/// <summary>
		/// False (and default) when the key is missing or its value does not convert to T.
		/// </summary>
		public bool TryGetValue<T>(string key, out T result)
		{
			result = default(T);
			object value;
			if (!m_values.TryGetValue(key, out value))
			{
				return false;
			}
			if (value is T)
			{
				result = (T)value;
				return true;
			}
			try
			{
				Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
				result = (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
				return true;
			}
			catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentNullException)
			{
				return false;
			}
		}

		/// <summary>
		/// Without an ObjectId: stores a copy and assigns the id. With one: writes this object's keys
		/// over the stored object's (keys it lacks stay as stored); an id the store lacks faults.
		/// The returned task is already complete.
		/// </summary>
		public Task SaveAsync()
		{
			lock (s_store)
			{
				List<ParseObject> list;
				if (!s_store.TryGetValue(m_className, out list))
				{
					list = new List<ParseObject>();
					s_store[m_className] = list;
				}
				if (string.IsNullOrEmpty(ObjectId))
				{
					ObjectId = "obj" + (s_nextId++).ToString("D7");
					list.Add(Copy());
					return Task.CompletedTask;
				}
				ParseObject stored = list.Find(o => o.ObjectId == ObjectId);
				if (stored == null)
				{
					return Task.FromException(new InvalidOperationException("object not found for update: " + m_className + " " + ObjectId));
				}
				foreach (KeyValuePair<string, object> pair in m_values)
				{
					stored.m_values[pair.Key] = pair.Value;
				}
				return Task.CompletedTask;
			}
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(m_className).Append(" objectId=").Append(ObjectId ?? "(unsaved)").Append(" {");
			bool first = true;
			foreach (KeyValuePair<string, object> pair in m_values)
			{
				sb.Append(first ? "" : ", ").Append(pair.Key).Append('=').Append(pair.Value);
				first = false;
			}
			return sb.Append('}').ToString();
		}

		// Copies of the stored objects of a class that pass the filter, in store order.
		internal static List<ParseObject> Select(string className, Func<IDictionary<string, object>, bool> filter)
		{
			List<ParseObject> result = new List<ParseObject>();
			lock (s_store)
			{
				List<ParseObject> list;
				if (s_store.TryGetValue(className, out list))
				{
					foreach (ParseObject stored in list)
					{
						if (filter(stored.m_values))
						{
							result.Add(stored.Copy());
						}
					}
				}
			}
			return result;
		}

		internal static void ClearStore()
		{
			lock (s_store)
			{
				s_store.Clear();
				s_nextId = 1;
			}
		}

		private ParseObject Copy()
		{
			ParseObject copy = new ParseObject(m_className);
			copy.ObjectId = ObjectId;
			foreach (KeyValuePair<string, object> pair in m_values)
			{
				copy.m_values[pair.Key] = pair.Value;
			}
			return copy;
		}
	}
}
