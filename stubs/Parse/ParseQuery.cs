// Stand-in for the Parse SDK's ParseQuery (a game's server): filters the in-memory store of this process.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	/// <summary>
	/// Immutable, as in the SDK: each Where/Limit returns a new query.
	/// </summary>
	public class ParseQuery<T> where T : ParseObject
	{
		private readonly string m_className;
		private readonly List<Func<IDictionary<string, object>, bool>> m_filters;
		private readonly int m_limit;

		internal ParseQuery(string className) : this(className, new List<Func<IDictionary<string, object>, bool>>(), -1)
		{
		}

		private ParseQuery(string className, List<Func<IDictionary<string, object>, bool>> filters, int limit)
		{
			m_className = className;
			m_filters = filters;
			m_limit = limit;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			return With(values => { object v; return values.TryGetValue(key, out v) && Equals(v, value); }, m_limit);
		}

		/// <summary>
		/// A null list matches nothing.
		/// </summary>
		public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
		{
			List<object> allowed = new List<object>();
			if (values != null)
			{
				foreach (TIn item in values)
				{
					allowed.Add(item);
				}
			}
			return With(stored => { object v; return stored.TryGetValue(key, out v) && allowed.Contains(v); }, m_limit);
		}

		public ParseQuery<T> Limit(int count)
		{
			return new ParseQuery<T>(m_className, m_filters, count);
		}

		/// <summary>
		/// Copies of the matching stored objects, in the order they were first saved. Already complete.
		/// </summary>
		public Task<IEnumerable<T>> FindAsync()
		{
			List<T> result = new List<T>();
			foreach (ParseObject o in ParseObject.Select(m_className, Matches))
			{
				if (m_limit >= 0 && result.Count >= m_limit)
				{
					break;
				}
				result.Add((T)o);
			}
			return Task.FromResult<IEnumerable<T>>(result);
		}

		/// <summary>
		/// Faulted (InvalidOperationException) when nothing matches. Already complete.
		/// </summary>
		public Task<T> FirstAsync()
		{
			List<ParseObject> found = ParseObject.Select(m_className, Matches);
			if (found.Count == 0 || m_limit == 0)
			{
				return Task.FromException<T>(new InvalidOperationException("the query found no object"));
			}
			return Task.FromResult((T)found[0]);
		}

		private ParseQuery<T> With(Func<IDictionary<string, object>, bool> filter, int limit)
		{
			List<Func<IDictionary<string, object>, bool>> filters = new List<Func<IDictionary<string, object>, bool>>(m_filters);
			filters.Add(filter);
			return new ParseQuery<T>(m_className, filters, limit);
		}

		private bool Matches(IDictionary<string, object> values)
		{
			foreach (Func<IDictionary<string, object>, bool> filter in m_filters)
			{
				if (!filter(values))
				{
					return false;
				}
			}
			return true;
		}
	}
}
