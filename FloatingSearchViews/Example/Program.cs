// Example: the binding library's adapters on the Android stand-in. Each subclass overrides one
// callback; a stand-in widget calls it, and the override prints what it received.
using System;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using FloatingSearchViews.Utils.Adapters;

class QueryWatcher : TextWatcherAdapter
{
    public override void AfterTextChanged(IEditable s) => Console.WriteLine($"AfterTextChanged: \"{s}\"");
}

class TapListener : GestureDetectorListenerAdapter
{
    public override bool OnSingleTapUp(MotionEvent e)
    {
        Console.WriteLine($"OnSingleTapUp: at {e.GetX()},{e.GetY()}");
        // Returning true reports the tap as handled.
        return true;
    }
}

class TouchListener : OnItemTouchListenerAdapter
{
    public override bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e)
    {
        Console.WriteLine($"OnInterceptTouchEvent: {e.Action} on a list of {rv.ChildCount} items");
        // Returning false lets the touch go on to the list's children instead of being taken by
        // this listener.
        return false;
    }
}

static class Program
{
    static void Main()
    {
        var context = Android.App.Application.Context;

        var search = new EditText(context);
        search.AddTextChangedListener(new QueryWatcher());
        search.Type("naruto");

        var gestures = new GestureDetector(context, new TapListener());
        // A down and an up at the same point, 80 ms apart, make one tap at 10,20, the case
        // OnSingleTapUp reports.
        gestures.OnTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 10, 20));
        gestures.OnTouchEvent(MotionEvent.Obtain(0, 80, MotionEventActions.Up, 10, 20));

        var list = new RecyclerView(context);
        list.AddOnItemTouchListener(new TouchListener());
        // Only a down is sent; a RecyclerView offers each touch to its item touch listeners before
        // its children.
        list.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 5, 5));

        string java = "com/arlib/floatingsearchview/util/adapter/TextWatcherAdapter";
        // Looks up the managed type registered for this Java class name and prints it beside the
        // name.
        Console.WriteLine($"{java} -> {Java.Interop.TypeManager.GetJavaToManagedType(java)}");
    }
}
