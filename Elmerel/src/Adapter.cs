/*
 * Holds the pages for a fragment pager. AddFragment appends a fragment and its title, and the
 * pager reads them back by position through GetItem, Count and GetPageTitleFormatted. Fragments
 * and titles sit in parallel lists, so index i of fragments_ pairs with index i of fragmentTitles,
 * and Count comes from fragments_ alone.
 */
using System;
using System.Collections.Generic;

using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V4.App;
using Java.Lang;
using System.Collections.Generic;


namespace Elmerel
{
	class Adapter : FragmentPagerAdapter
	{
		/// <summary>
		/// Source of GetItem and Count; it must stay the same length as fragmentTitles so every
		/// position has a title.
		/// </summary>
		public List<Fragment> fragments_ = new List<Fragment> ();
		public List<string> fragmentTitles = new List<string> ();
		public List<KeyValuePair<Fragment, string>> fragments = new List<KeyValuePair<Fragment, string>>();

		public Adapter (FragmentManager fm) : base (fm)
		{
		}

		public void AddFragment (Fragment fragment, string title)
		{
			fragments.Add (new KeyValuePair<Fragment, string> (fragment, title));
			fragments_.Add (fragment);
			fragmentTitles.Add (title);

		}

		/// <summary>
		/// Inserts instead of replacing: the fragment at index and all later ones shift up by one,
		/// so three pages plus an update at index 1 become four.
		/// </summary>
		public void UpdateFragment (Fragment fragment, string title, int index)
		{
			fragments_.Insert (index,fragment);
			fragmentTitles.Insert (index,title);
		}

		public override Fragment GetItem (int position)
		{
			return fragments_ [position];
		}

		public override int Count 
		{ 
			get { return fragments_.Count; }
		} 

		public override Java.Lang.ICharSequence GetPageTitleFormatted (int position)
		{
			// The title is wrapped in a Java string because the pager takes a Java character
			// sequence.
			return  new Java.Lang.String(fragmentTitles [position]);
		}
		public  int GetItemPosition(object o)
		{
			return PositionNone;
		}	
		public  void EmptyFragments()
		{
			fragments.Clear ();
			fragmentTitles.Clear();
		
		}
	}
}
