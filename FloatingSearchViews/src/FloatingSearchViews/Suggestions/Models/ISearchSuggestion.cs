using System;
using Android.Runtime;

namespace FloatingSearchViews.Suggestions.Models {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.pelberen.floatingsearchview.suggestions.model']/interface[@name='SearchSuggestion']"
	[Register ("com/pelberen/floatingsearchview/suggestions/model/SearchSuggestion", "", "FloatingSearchViews.Suggestions.Models.ISearchSuggestionInvoker")]
	public interface ISearchSuggestion : global::Android.OS.IParcelable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelberen.floatingsearchview.suggestions.model']/interface[@name='SearchSuggestion']/method[@name='getBody' and count(parameter)=0]"
		[Register ("getBody", "()Ljava/lang/String;", "GetGetBodyHandler:FloatingSearchViews.Suggestions.Models.ISearchSuggestionInvoker, FloatingSearchView")]
		string GetBody ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelberen.floatingsearchview.suggestions.model']/interface[@name='SearchSuggestion']/method[@name='getCreator' and count(parameter)=0]"
		[Register ("getCreator", "()Landroid/os/Parcelable$Creator;", "GetGetCreatorHandler:FloatingSearchViews.Suggestions.Models.ISearchSuggestionInvoker, FloatingSearchView")]
		global::Android.OS.IParcelableCreator GetCreator ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelberen.floatingsearchview.suggestions.model']/interface[@name='SearchSuggestion']/method[@name='setBodyText' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
		[Register ("setBodyText", "(Landroid/widget/TextView;)V", "GetSetBodyText_Landroid_widget_TextView_Handler:FloatingSearchViews.Suggestions.Models.ISearchSuggestionInvoker, FloatingSearchView")]
		void SetBodyText (global::Android.Widget.TextView p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelberen.floatingsearchview.suggestions.model']/interface[@name='SearchSuggestion']/method[@name='setLeftIcon' and count(parameter)=1 and parameter[1][@type='android.widget.ImageView']]"
		[Register ("setLeftIcon", "(Landroid/widget/ImageView;)Z", "GetSetLeftIcon_Landroid_widget_ImageView_Handler:FloatingSearchViews.Suggestions.Models.ISearchSuggestionInvoker, FloatingSearchView")]
		bool SetLeftIcon (global::Android.Widget.ImageView p0);

	}
}
