/*
 * Keeps shared objects in memory under two keys, a class name and an item key, in nested
 * ConcurrentDictionary maps, with GlobalCache as a process-wide instance. Store writes, Fetch
 * reads and can fill a miss through a loader delegate, and UseClass is raised when an inner map is
 * created for a class. DoInvalidate maps trimmed, lower-cased trigger names to classes, and
 * ExecuteTriggers clears every class registered under a trigger. ExecuteTriggers looks names up
 * exactly as given, so callers must pass them already trimmed and lower-cased.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;

namespace TemplateObjet
{
	public class UCache
	{
		#region Pour le front end

		#region Proprietées statiques et Evenements

		static public readonly UCache GlobalCache = new UCache();

		public class UseClassEventArgs
		{
			public readonly string UsedClass;
			public UseClassEventArgs(string className)
			{
				UsedClass = className;
			}
		}
		public delegate void UseClassEventHandler(UCache source, UseClassEventArgs args);
		public event UseClassEventHandler UseClass;

		static public readonly List<string> FrontEndHandledTables = new List<string>() { "monnaies" };
		#endregion

		#region Gestion

		/// <summary>
		/// Drops every inner map, so the next Store for any class raises UseClass again; registered
		/// triggers are kept.
		/// </summary>
		public void InvalidateAll()
		{
			_CacheData.Clear();
		}

		/// <summary>
		/// An unknown class does nothing. A null key empties the class but keeps its inner map, so
		/// UseClass is not raised again for it.
		/// </summary>
		public void Invalidate(string className, string key = null)
		{
			ConcurrentDictionary<string, object> data = null;
			if (_CacheData.TryGetValue(className, out data))
			{
				if (key == null)
					data.Clear();
				else
				{
					object obj;
					data.TryRemove(key, out obj);
				}
			}
		}

		/// <summary>
		/// The lock makes reading, copying and appending the class array a single step per trigger;
		/// the same class registered twice appears twice.
		/// </summary>
		public void DoInvalidate(string onClass, params string[] whenTriggered)
		{
			if (whenTriggered != null)
			{
				foreach (string changeDetected in whenTriggered)
				{
					var t = changeDetected.Trim().ToLower();
					lock (_InvalidationTriggers)
					{
						var classes = _InvalidationTriggers.GetOrAdd(t, (k) => { return new string[0]; });
						var newClasses = new string[classes.Length + 1];
						if (classes.Length > 0) classes.CopyTo(newClasses, 0);
						newClasses[newClasses.Length - 1] = onClass;
						_InvalidationTriggers.AddOrUpdate(t, newClasses, (k, n) => { return newClasses; });
					}
				}
			}
		}

		/// <summary>
		/// Collects distinct trigger names that list onClass, or every trigger name when onClass is
		/// null.
		/// </summary>
		public string[] GetInvalidationTriggers(string onClass = null)
		{
			var invTrigs = new List<string>();
			foreach (var trigger in _InvalidationTriggers)
			{
				foreach (var classIn in trigger.Value)
				{
					if ((classIn == onClass) || (onClass == null))
					{
						if (invTrigs.Contains(trigger.Key) == false) invTrigs.Add(trigger.Key);
					}
				}
			}
			return invTrigs.ToArray();
		}

		public void ExecuteTriggers(string trigger)
		{
			if (trigger != null)
			{
				string[] classes = null;
				if (_InvalidationTriggers.TryGetValue(trigger, out classes))
				{
					foreach (var c in classes)
					{
						Invalidate(c);	//Invalidation de toute la class
					}
				}
			}

		}

		public void ExecuteTriggers(IEnumerable<string> triggers)
		{
			if (triggers != null)
			{
				foreach (var trigger in triggers)
				{
					string[] classes = null;
					if (_InvalidationTriggers.TryGetValue(trigger, out classes))
					{
						foreach (var c in classes)
						{
							Invalidate(c);	//Invalidation de toute la class
						}
					}
				}
			}

		}


		#endregion

		#endregion

		#region Lecture ecriture

		/// <summary>
		/// GetOrAdd may run its factory more than once under concurrent calls, so UseClass can fire
		/// twice for one class.
		/// </summary>
		public void Store(string className, string key, object value)
		{
			if (key == null) throw new ArgumentNullException();
			_CacheData.GetOrAdd(className, (k) =>
			{
				if (UseClass != null) { UseClass(this, new UseClassEventArgs(className)); }
				return new ConcurrentDictionary<string, object>();
			}).AddOrUpdate(key, value, (k, o) => value);
		}

		public delegate T FetchAndStoreHandler<T>();
		/// <summary>
		/// A stored null counts as a hit, so the loader is not rerun, and a hit of another type
		/// returns null without calling the loader. A loader result, null included, is stored.
		/// </summary>
		public T Fetch<T>(string className, string key, FetchAndStoreHandler<T> ifNotExistsCall = null) where T : class
		{
			if (key == null) throw new ArgumentNullException();
			object obj = null;
			var found = false;
			ConcurrentDictionary<string, object> data = null;
			if (_CacheData.TryGetValue(className, out data))
			{
				if (data.TryGetValue(key, out obj)) found = true;
			}
			if ((!found) && (ifNotExistsCall != null))
			{
				obj = ifNotExistsCall();
				Store(className, key, obj);
			}
			return obj as T;
		}

		public object Fetch(string className, string key, FetchAndStoreHandler<object> ifNotExistsCall = null)
		{
			if (key == null) throw new ArgumentNullException();
			object obj = null;
			var found = false;
			ConcurrentDictionary<string, object> data = null;
			if (_CacheData.TryGetValue(className, out data))
			{
				if (data.TryGetValue(key, out obj)) found = true;
			}
			if ((!found) && (ifNotExistsCall != null))
			{
				obj = ifNotExistsCall();
				Store(className, key, obj);
			}
			return obj;
		}

		#endregion

		#region Variables internes

		private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> _CacheData = new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>();
		private readonly ConcurrentDictionary<string, string[]> _InvalidationTriggers = new ConcurrentDictionary<string, string[]>();

		#endregion
	}
}
