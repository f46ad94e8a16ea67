/*
 * Checks that subclasses of the binding's adapter classes receive the Android callbacks they
 * override. Each subclass appends a record to its own list, and the test compares that list with
 * the expected sequence. Three widgets drive the adapters: an EditText drives a text watcher, a
 * GestureDetector fed synthetic touch events drives a gesture listener, and a RecyclerView drives
 * an item-touch listener. A theory then checks that Java type names resolve to the expected
 * managed types.
 */
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using FloatingSearchViews.Utils.Adapters;
using Xunit;

namespace Elmerel.Tests
{
    /// <summary>The binding library's adapters: each override gets its callback from the widget it is attached to.</summary>
    public class FloatingSearchViewsTests
    {
        class Watcher : TextWatcherAdapter
        {
            public readonly List<string> Calls = new();
            public override void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after) => Calls.Add($"before {s} {count} {after}");
            public override void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count) => Calls.Add($"on {s} {before} {count}");
            public override void AfterTextChanged(IEditable s) => Calls.Add($"after {s}");
        }

        class Gestures : GestureDetectorListenerAdapter
        {
            public readonly List<string> Calls = new();
            public override bool OnDown(MotionEvent e) { Calls.Add("down"); return true; }
            public override bool OnSingleTapUp(MotionEvent e) { Calls.Add("tap"); return true; }
            public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) { Calls.Add("fling"); return true; }
        }

        class Touches : OnItemTouchListenerAdapter
        {
            public readonly List<MotionEventActions> Intercepted = new(), Touched = new();
            public override bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e) { Intercepted.Add(e.Action); return true; }
            public override void OnTouchEvent(RecyclerView rv, MotionEvent e) => Touched.Add(e.Action);
        }

        /// <summary>
        /// Every event shares a down time of 0, so only the event time, action and x coordinate
        /// tell the events apart.
        /// </summary>
        static MotionEvent Touch(MotionEventActions action, long time, float x) => MotionEvent.Obtain(0, time, action, x, 0);

        [Fact]
        public void OverridesReceiveTheirCallbacks()
        {
            var context = Android.App.Application.Context;
            var watcher = new Watcher();
            var field = new EditText(context);
            field.AddTextChangedListener(watcher);
            // Replacing empty text with "ab" removes 0 characters and adds 2, so the before
            // callback sees the old empty text (hence two spaces in "before  0 2"), while the on
            // and after callbacks see "ab".
            field.Text = "ab";
            Assert.Equal(new[] { "before  0 2", "on ab 0 2", "after ab" }, watcher.Calls);

            var gestures = new Gestures();
            var detector = new GestureDetector(context, gestures);
            // Down then Up 50 ms later at the same point is expected to count as a tap.
            detector.OnTouchEvent(Touch(MotionEventActions.Down, 0, 0));
            detector.OnTouchEvent(Touch(MotionEventActions.Up, 50, 0));
            detector.OnTouchEvent(Touch(MotionEventActions.Down, 100, 0));
            // The second gesture moves 400 units in 50 ms before lifting, so the expected record
            // is a fling with no tap.
            detector.OnTouchEvent(Touch(MotionEventActions.Move, 120, 200));
            detector.OnTouchEvent(Touch(MotionEventActions.Up, 150, 400));
            Assert.Equal(new[] { "down", "tap", "down", "fling" }, gestures.Calls);

            var touches = new Touches();
            var list = new RecyclerView(context);
            list.AddOnItemTouchListener(touches);
            // Returning true from OnInterceptTouchEvent on Down makes the RecyclerView send the
            // rest of the gesture to OnTouchEvent, so Up shows up only in Touched.
            list.DispatchTouchEvent(Touch(MotionEventActions.Down, 0, 0));
            list.DispatchTouchEvent(Touch(MotionEventActions.Up, 10, 0));
            Assert.Equal(new[] { MotionEventActions.Down }, touches.Intercepted);
            Assert.Equal(new[] { MotionEventActions.Up }, touches.Touched);
        }

        [Theory]
        [InlineData("com/arlib/floatingsearchview/util/adapter/TextWatcherAdapter", typeof(TextWatcherAdapter))]
        [InlineData("com/pelberen/floatingsearchview/util/Util", typeof(FloatingSearchViews.Utils.Util))]
        public void EachJavaNameFindsItsManagedType(string javaName, Type managed)
        {
            // The JNI name uses slashes, and the lookup returns the managed type registered for
            // it.
            Assert.Equal(managed, Java.Interop.TypeManager.GetJavaToManagedType(javaName));
        }
    }
}
