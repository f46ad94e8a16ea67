/*
 * Lets the Android runtime turn a Java class name into a managed Type, one package at a time.
 * RegisterPackages hands the runtime a list of Java package paths and a matching lookup function
 * for each. When a class from one of those packages is needed, its function builds its static name
 * table on first use and passes the table to Lookup. Lookup asks TypeManager for the managed name
 * and resolves it with Type.GetType. The four static arrays are the only shared state.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	internal class __TypeRegistrations {

		/// <summary>
		/// Each of the four mapping fields stays null until its lookup function first runs, then
		/// keeps that package's table for every later call.
		/// </summary>
		static string[] package_com_pelberen_floatingsearchview_mappings;

		static string[] package_com_pelberen_floatingsearchview_suggestions_mappings;

		static string[] package_com_pelberen_floatingsearchview_util_mappings;

		static string[] package_com_pelberen_floatingsearchview_util_adapter_mappings;

		/// <summary>
		/// Maps each Java package to its lookup function. The two arrays match by position, so
		/// adding or reordering a package means changing both together.
		/// </summary>
		public static void RegisterPackages ()
		{
			// Package paths use slashes, as in JNI class names, and the delegate at index i
			// answers for the package at index i.
			TypeManager.RegisterPackages (
					new string[] {
						"com/pelberen/floatingsearchview",
						"com/pelberen/floatingsearchview/suggestions",
						"com/pelberen/floatingsearchview/util",
						"com/arlib/floatingsearchview/util/adapter",
					},
					new Converter<string, Type>[] {
						lookup_com_pelberen_floatingsearchview_package, 
						lookup_com_pelberen_floatingsearchview_suggestions_package, 
						lookup_com_pelberen_floatingsearchview_util_package, 
						lookup_com_pelberen_floatingsearchview_util_adapter_package, 
					}
			);
		}

		/// <summary>
		/// Returns null when the Java type has no entry in the given mappings, or when the mapped
		/// name does not resolve to a loaded type.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			// The managed half of the matching entry comes back here, so
			// com/pelberen/floatingsearchview/BuildConfig yields FloatingSearchViews.BuildConfig.
			string type = TypeManager.LookupTypeMapping (mappings, javaType);
			// Type.GetType with a name that is not assembly-qualified searches only the calling
			// assembly and mscorlib.
			return type == null ? null : Type.GetType(type);
		}

		static Type lookup_com_pelberen_floatingsearchview_package (string klass)
		{
			// The mapping table is built on first lookup and kept afterwards. Each entry is
			// "java/path:Managed.Name".
			if (package_com_pelberen_floatingsearchview_mappings == null)
				package_com_pelberen_floatingsearchview_mappings = new string[] {
					"com/pelberen/floatingsearchview/BuildConfig:FloatingSearchViews.BuildConfig",
					"com/pelberen/floatingsearchview/FloatingSearchView:FloatingSearchViews.FloatingSearchView",
				};
			return Lookup (package_com_pelberen_floatingsearchview_mappings, klass);
		}

		static Type lookup_com_pelberen_floatingsearchview_suggestions_package (string klass)
		{
			// Same lazy pattern as above; the Java nested class is written with "$", as in Java
			// binary names.
			if (package_com_pelberen_floatingsearchview_suggestions_mappings == null)
				package_com_pelberen_floatingsearchview_suggestions_mappings = new string[] {
					"com/pelberen/floatingsearchview/suggestions/SearchSuggestionsAdapter:FloatingSearchViews.Suggestions.SearchSuggestionsAdapter",
					"com/pelberen/floatingsearchview/suggestions/SearchSuggestionsAdapter$SearchSuggestionViewHolder:FloatingSearchViews.Suggestions.SearchSuggestionsAdapter/SearchSuggestionViewHolder",
				};
			return Lookup (package_com_pelberen_floatingsearchview_suggestions_mappings, klass);
		}

		static Type lookup_com_pelberen_floatingsearchview_util_package (string klass)
		{
			if (package_com_pelberen_floatingsearchview_util_mappings == null)
				package_com_pelberen_floatingsearchview_util_mappings = new string[] {
					"com/pelberen/floatingsearchview/util/MenuPopupHelper:FloatingSearchViews.Utils.MenuPopupHelper",
					"com/pelberen/floatingsearchview/util/Util:FloatingSearchViews.Utils.Util",
				};
			return Lookup (package_com_pelberen_floatingsearchview_util_mappings, klass);
		}

		static Type lookup_com_pelberen_floatingsearchview_util_adapter_package (string klass)
		{
			// Each function knows only its own table, so a class left out of this table is not
			// found through any other package's table.
			if (package_com_pelberen_floatingsearchview_util_adapter_mappings == null)
				package_com_pelberen_floatingsearchview_util_adapter_mappings = new string[] {
					"com/arlib/floatingsearchview/util/adapter/GestureDetectorListenerAdapter:FloatingSearchViews.Utils.Adapters.GestureDetectorListenerAdapter",
					"com/arlib/floatingsearchview/util/adapter/OnItemTouchListenerAdapter:FloatingSearchViews.Utils.Adapters.OnItemTouchListenerAdapter",
					"com/arlib/floatingsearchview/util/adapter/TextWatcherAdapter:FloatingSearchViews.Utils.Adapters.TextWatcherAdapter",
				};
			return Lookup (package_com_pelberen_floatingsearchview_util_adapter_mappings, klass);
		}
	}
}
